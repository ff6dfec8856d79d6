<%@ Page Language="C#" Inherits="admin_Default" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
用户名：<asp:TextBox ID="txtUser" runat="server" /><br />
密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /><br />
验证码：<asp:TextBox ID="txtCheck" runat="server" /><img src="../CheckCode.aspx" alt="验证码" onclick="this.src='../CheckCode.aspx?'+Math.random();" /><br />
<asp:Button ID="Btn_Login" runat="server" Text="登 录" OnClick="Btn_Login_Click" />
</form>
</body>
</html>
