<%@ Page Language="C#" Inherits="admin_admin_bfyb" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>手动补发</title></head>
<body>
<form id="myform" runat="server">
游戏分区ID：<asp:TextBox ID="txtID" runat="server" /><br />
玩家账号：<asp:TextBox ID="txtGameUser" runat="server" /><br />
金额：<asp:TextBox ID="txtMoney" runat="server" /><br />
<asp:Button ID="btn_Submit" runat="server" Text="补 发" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
