<%@ Page Language="C#" Inherits="admin_admin_UserReckoning" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>商户结算申请</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>已付</th><th>未付</th><th>收益</th><th>申请时间</th><th>开户名</th><th>开户银行</th><th>银行卡号</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("pay") %></td><td><%# Eval("notPay") %></td><td><%# Eval("userPrice") %></td><td><%# Eval("date") %></td><td><%# Eval("bankUser") %></td><td><%# Eval("bankType") %></td><td><%# Eval("bankCard") %></td><td><a href="admin_UserPayList.aspx?userID=<%# Eval("id") %>">结算</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
