<%@ Page Language="C#" Inherits="admin_admin_UserSetPrice" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>设置商户费率</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>通道</th><th>成本</th><th>商户比例</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><asp:Literal ID="liid" runat="server" Text='<%# Eval("id") %>' /></td><td><asp:Literal ID="lipname" runat="server" Text='<%# Eval("pname") %>' /></td><td><asp:Literal ID="licost" runat="server" Text='<%# Eval("cost") %>' /></td><td><asp:TextBox ID="txtBili" runat="server" Text='<%# Eval("percentage") %>' /></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Button ID="btnSetPrice" runat="server" Text="保 存" OnClick="btnSetPrice_Click" />
</form>
</body>
</html>
