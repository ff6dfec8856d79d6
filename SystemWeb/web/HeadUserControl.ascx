<%@ Control Language="C#" Inherits="HeadUserControl" %>
<div>
<a href="<%= siteUrl %>"><%= siteName %></a>
商户名：<asp:TextBox ID="txtUserName" runat="server" />
密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
验证码：<asp:TextBox ID="txtCheckCode" runat="server" /><img src="CheckCode.aspx" alt="验证码" />
<asp:ImageButton ID="BtnLogin" runat="server" AlternateText="登录" OnClick="BtnLogin_Click" />
</div>
