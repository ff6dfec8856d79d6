<%@ Page Language="C#" Inherits="admin_admin_InterfaceStatistics" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>接口统计</title></head>
<body>
<form id="myform" runat="server">
开始日期：<input id="txtDateBegin" type="text" runat="server" /> 结束日期：<input id="txtDateEnd" type="text" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>支付方式</th><th>订单数</th><th>金额</th><th>商户金额</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("type") %></td><td><%# Eval("countOrder") %></td><td><%# Eval("price") %></td><td><%# Eval("userPrice") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
