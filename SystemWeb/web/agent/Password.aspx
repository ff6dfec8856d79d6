<%@ Page Language="C#" Inherits="Agent_Password" %>
<html>
<head><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
用户名：<asp:TextBox ID="txtUser" runat="server" ReadOnly="true" /><br />
新密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /><br />
确认密码：<asp:TextBox ID="txtConfirmPass" runat="server" TextMode="Password" /><br />
<asp:Button ID="btn_Submit" runat="server" Text="修改" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
