<%@ Page Language="C#" Inherits="admin_admin_AgentInfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>代理资料</title></head>
<body>
<form id="myform" runat="server">
代理账号：<asp:TextBox ID="txtUserName" runat="server" ReadOnly="true" /><br />
新密码(不改请留空)：<asp:TextBox ID="txtPass" runat="server" /><br />
姓名：<asp:TextBox ID="txtName" runat="server" /><br />
身份证：<asp:TextBox ID="txtIDCard" runat="server" /><br />
QQ：<asp:TextBox ID="txtQQ" runat="server" /><br />
Email：<asp:TextBox ID="txtEmail" runat="server" /><br />
电话：<asp:TextBox ID="txtTel" runat="server" /><br />
邮编：<asp:TextBox ID="txtPostCode" runat="server" /><br />
地址：<asp:TextBox ID="txtAddress" runat="server" /><br />
开户名：<asp:TextBox ID="txtBankUser" runat="server" /><br />
开户银行：<asp:DropDownList ID="dropBankType" runat="server">
<asp:ListItem Value="">请选择</asp:ListItem>
<asp:ListItem>工商银行</asp:ListItem><asp:ListItem>农业银行</asp:ListItem><asp:ListItem>建设银行</asp:ListItem><asp:ListItem>中国银行</asp:ListItem>
<asp:ListItem>招商银行</asp:ListItem><asp:ListItem>交通银行</asp:ListItem><asp:ListItem>中国邮政储蓄银行</asp:ListItem><asp:ListItem>支付宝</asp:ListItem><asp:ListItem>财付通</asp:ListItem>
</asp:DropDownList><br />
银行卡号：<asp:TextBox ID="txtBankCard" runat="server" /><br />
开户地址：<asp:TextBox ID="txtBankAddress" runat="server" /><br />
<asp:Button ID="btn_Submit" runat="server" Text="保 存" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
