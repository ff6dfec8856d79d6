<%@ Page Language="C#" Inherits="admin_admin_UserInfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>商户资料</title></head>
<body>
<form id="myform" runat="server">
商户名：<asp:TextBox ID="txtUserName" runat="server" /><br />
密码：<asp:TextBox ID="txtPass" runat="server" /><br />
姓名：<asp:TextBox ID="txtName" runat="server" /><br />
身份证：<asp:TextBox ID="txtIDCard" runat="server" /><br />
性别：<asp:DropDownList ID="dropSex" runat="server"><asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList><br />
QQ：<asp:TextBox ID="txtQQ" runat="server" /><br />
Email：<asp:TextBox ID="txtEmail" runat="server" /><br />
电话：<asp:TextBox ID="txtTel" runat="server" /><br />
邮编：<asp:TextBox ID="txtPostCode" runat="server" /><br />
地址：<asp:TextBox ID="txtAddress" runat="server" /><br />
网站名称：<asp:TextBox ID="txtSiteName" runat="server" /><br />
网站地址：<asp:TextBox ID="txtSiteUrl" runat="server" /><br />
开户名：<asp:TextBox ID="txtBankUser" runat="server" /><br />
开户银行：<asp:DropDownList ID="dropBankType" runat="server">
<asp:ListItem Value="">请选择</asp:ListItem>
<asp:ListItem>工商银行</asp:ListItem><asp:ListItem>农业银行</asp:ListItem><asp:ListItem>建设银行</asp:ListItem><asp:ListItem>中国银行</asp:ListItem>
<asp:ListItem>招商银行</asp:ListItem><asp:ListItem>交通银行</asp:ListItem><asp:ListItem>中国邮政储蓄银行</asp:ListItem><asp:ListItem>支付宝</asp:ListItem><asp:ListItem>财付通</asp:ListItem>
</asp:DropDownList><br />
银行卡号：<asp:TextBox ID="txtBankCard" runat="server" /><br />
开户地址：<asp:TextBox ID="txtBankAddress" runat="server" /><br />
手机卡扣单：<asp:TextBox ID="txtMobile" runat="server" /><br />
点卡扣单：<asp:TextBox ID="txtCard" runat="server" /><br />
<asp:Button ID="btn_Submit" runat="server" Text="保 存" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
