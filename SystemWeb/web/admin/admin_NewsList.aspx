<%@ Page Language="C#" Inherits="admin_admin_NewsList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>新闻</title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>类型</th><th>标题</th><th>作者</th><th>状态</th><th>时间</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("newsID") %></td><td><%# Eval("type") %></td><td><%# Eval("title") %></td><td><%# Eval("auther") %></td><td><%# Eval("status") %></td><td><%# Eval("time") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
