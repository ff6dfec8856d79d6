<%@ Page Language="C#" Inherits="admin_admin_SysConfig" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>系统配置</title></head>
<body>
<form id="myform" runat="server">
网站名称：<asp:TextBox ID="txtSiteName" runat="server" /><br />
网站地址：<asp:TextBox ID="txtSiteURL" runat="server" /><br />
最低结算金额：<asp:TextBox ID="txtLeastMoney" runat="server" /><br />
点卡扣单：<asp:TextBox ID="txtCardDeduct" runat="server" /><br />
手机卡扣单：<asp:TextBox ID="txtMobileDeduct" runat="server" /><br />
扣单金额：<asp:TextBox ID="txtDeductionMoney" runat="server" /><br />
分流地址：<asp:TextBox ID="fenliu" runat="server" /><br />
客服QQ1：<asp:TextBox ID="kef1" runat="server" /><br />
客服QQ2：<asp:TextBox ID="kef2" runat="server" /><br />
客服QQ3：<asp:TextBox ID="kef3" runat="server" /><br />
投诉QQ：<asp:TextBox ID="tousu" runat="server" /><br />
财务QQ：<asp:TextBox ID="caiwu" runat="server" /><br />
技术QQ：<asp:TextBox ID="jishuqq" runat="server" /><br />
提现次数：<asp:TextBox ID="txnum" runat="server" /><br />
开放注册：<asp:RadioButtonList ID="RIsReg" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList><br />
注册审核：<asp:RadioButtonList ID="rIsChecked" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList><br />
<asp:Button ID="dosubmit" runat="server" Text="保 存" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
