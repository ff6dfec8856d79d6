<%@ Page Language="C#" Inherits="admin_admin_AgentSettlement" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>代理提成</title></head>
<body>
<form id="myform" runat="server">
代理账号：<asp:TextBox ID="txtUser" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>代理账号</th><th>已付</th><th>未付</th><th>提成</th><th>扣单</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("agentName") %></td><td><%# Eval("pay") %></td><td><%# Eval("notPay") %></td><td><%# Eval("agentPrice") %></td><td><%# Eval("userPrice") %></td><td><a href="admin_AgentPayList.aspx?agentID=<%# Eval("id") %>">结算</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
