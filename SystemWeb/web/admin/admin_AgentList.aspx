<%@ Page Language="C#" Inherits="SystemWeb.admin_admin_AgentList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>代理列表</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>代理账号</th><th>姓名</th><th>QQ</th><th>电话</th><th>余额</th><th>已付</th><th>未付</th><th>注册时间</th><th>上次登录</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("agentName") %></td><td><%# Eval("Name") %></td><td><%# Eval("qq") %></td><td><%# Eval("tel") %></td><td><%# Eval("money") %></td><td><%# Eval("pay") %></td><td><%# Eval("notPay") %></td><td><%# Eval("regTime") %></td><td><%# Eval("listTime") %></td><td><a href="admin_AgentInfo.aspx?type=up&agentID=<%# Eval("id") %>">修改</a> <a href="admin_AgentInfo.aspx?type=del&agentID=<%# Eval("id") %>" onclick="return confirm('确定删除？');">删除</a> <a href="admin_AgentSetPrice.aspx?id=<%# Eval("id") %>">设置提成</a> <a href="admin_AgentPayList.aspx?agentID=<%# Eval("id") %>">结算</a> <a href="admin_GoAgent.aspx?ID=<%# Eval("id") %>&name=<%# Eval("agentName") %>" target="_blank">进入代理后台</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
