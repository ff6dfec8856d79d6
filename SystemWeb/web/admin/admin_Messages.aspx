<%@ Page Language="C#" Inherits="admin_admin_Messages" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>投诉留言</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>类型</th><th>用户类型</th><th>用户ID</th><th>内容</th><th>时间</th><th>回复</th><th>回复时间</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("type") %></td><td><%# Eval("userType") %></td><td><%# Eval("userID") %></td><td><%# Eval("sendMsg") %></td><td><%# Eval("sendDate") %></td><td><%# Eval("replyMsg") %></td><td><%# Eval("replyDate") %></td><td><a href="admin_message_reply.aspx?id=<%# Eval("id") %>">回复</a> <a href="admin_DeleteMsg.aspx?id=<%# Eval("id") %>" onclick="return confirm('确定删除？');">删除</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
