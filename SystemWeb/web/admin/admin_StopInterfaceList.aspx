<%@ Page Language="C#" Inherits="admin_admin_StopInterfaceList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>停用的通道</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>通道</th><th>网关</th><th>面值</th><th>代理比例</th><th>商户比例</th><th>成本</th><th>排序</th><th>说明</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("pname") %></td><td><%# Eval("network") %></td><td><%# Eval("moneylist") %></td><td><%# Eval("agentPercentage") %></td><td><%# Eval("percentage") %></td><td><%# Eval("cost") %></td><td><%# Eval("sort") %></td><td><%# Eval("remark") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
