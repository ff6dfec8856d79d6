<%@ Page Language="C#" Inherits="admin_admin_AgentUserStatistics" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>代理商户统计</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>代理账号</th><th>姓名</th><th>商户数</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("agentName") %></td><td><%# Eval("Name") %></td><td><%# Eval("countUser") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
