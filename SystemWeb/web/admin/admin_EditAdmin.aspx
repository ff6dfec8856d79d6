<%@ Page Language="C#" Inherits="SystemWeb.admin_admin_EditAdmin" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员</title></head>
<body>
<form id="myform" runat="server">
用户名：<asp:TextBox ID="txtUser" runat="server" /><br />
密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /><br />
确认密码：<asp:TextBox ID="txtConfirmPass" runat="server" TextMode="Password" /><br />
备注：<asp:TextBox ID="txtRemark" runat="server" /><br />
<asp:Button ID="btn_Submit" runat="server" Text="保 存" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
