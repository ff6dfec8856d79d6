<%@ Page Language="C#" Inherits="agent_Default" %>
<html>
<head><title>代理登录</title></head>
<body>
<form id="form1" runat="server">
用户名：<asp:TextBox ID="txtUser" runat="server" /><br />
密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /><br />
验证码：<asp:TextBox ID="txtCheck" runat="server" /><img src="../CheckCode.aspx" alt="验证码" /><br />
<asp:ImageButton ID="Btn_Login" runat="server" AlternateText="登录" OnClick="Btn_Login_Click" />
<asp:ImageButton ID="Btn_Reg" runat="server" AlternateText="代理注册" OnClick="Btn_Reg_Click" />
</form>
</body>
</html>
