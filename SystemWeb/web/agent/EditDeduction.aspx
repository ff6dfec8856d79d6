<%@ Page Language="C#" Inherits="Agent_EditDeduction" %>
<html>
<head><title>设置扣量</title></head>
<body>
<form id="form1" runat="server">
商户：<asp:Label ID="LabUser" runat="server" /><br />
点卡扣量(%)：<asp:TextBox ID="txtCard" runat="server" /><br />
短信扣量(%)：<asp:TextBox ID="txtMobile" runat="server" /><br />
<asp:Button ID="BtnEdit" runat="server" Text="设置" OnClick="BtnEdit_Click" />
</form>
</body>
</html>
