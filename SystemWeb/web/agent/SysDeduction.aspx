<%@ Page Language="C#" Inherits="Agent_SysDeduction" %>
<html>
<head><title>默认扣量</title></head>
<body>
<form id="form1" runat="server">
点卡扣量(%)：<asp:TextBox ID="txtCard" runat="server" /><br />
短信扣量(%)：<asp:TextBox ID="txtMobile" runat="server" /><br />
<asp:Button ID="BtnEdit" runat="server" Text="设置" OnClick="BtnEdit_Click" />
</form>
</body>
</html>
