<%@ Page Language="C#" Inherits="SystemWeb.admin_admin_GameUserStatistics" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>商户账号统计</title></head>
<body>
<form id="myform" runat="server">
开始日期：<input id="txtDateBegin" type="text" runat="server" /> 结束日期：<input id="txtDateEnd" type="text" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>游戏账号</th><th>订单数</th><th>金额</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("gameUser") %></td><td><%# Eval("countOrder") %></td><td><%# Eval("price") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
