<%@ Page Language="C#" Inherits="admin_UserList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>商户列表</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>姓名</th><th>状态</th><th>网站名称</th><th>网站地址</th><th>代理</th><th>注册时间</th><th>上次登录</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("name") %></td><td><%# Eval("state") %></td><td><%# Eval("siteName") %></td><td><%# Eval("siteUrl") %></td><td><%# Eval("agentName") %></td><td><%# Eval("regTime") %></td><td><%# Eval("lastTime") %></td><td><a href="admin_UserInfo.aspx?id=<%# Eval("id") %>">修改</a> <a href="admin_UserSetPrice.aspx?id=<%# Eval("id") %>">设置费率</a> <a href="admin_UserPayList.aspx?userID=<%# Eval("id") %>">结算</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
