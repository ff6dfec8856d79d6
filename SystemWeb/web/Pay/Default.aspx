<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_Default" %>
<html>
<head><title><%= siteName %></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="Games" runat="server">
<ItemTemplate><p><a href="Voucher.aspx?gameID=<%# Eval("id") %>"><%# Eval("gameName") %></a></p></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
