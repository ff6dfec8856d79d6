<%@ Page Language="C#" Inherits="SystemWeb.admin_admin_adminList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员列表</title></head>
<body>
<form id="myform" runat="server">
<a href="admin_EditAdmin.aspx?type=add">添加管理员</a>
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>用户名</th><th>上次登录IP</th><th>上次登录时间</th><th>备注</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("lastIP") %></td><td><%# Eval("lastTime") %></td><td><%# Eval("remark") %></td><td><a href="admin_EditAdmin.aspx?type=up&id=<%# Eval("id") %>">修改</a> <a href="admin_EditAdmin.aspx?type=del&id=<%# Eval("id") %>" onclick="return confirm('确定删除？');">删除</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
