<%@ Page Language="C#" Inherits="admin_admin_UserSettlement" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>商户收益</title></head>
<body>
<form id="Form1" runat="server">
商户名：<asp:TextBox ID="txtUser" runat="server" /> <asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>已付</th><th>未付</th><th>收益</th><th>代理</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("pay") %></td><td><%# Eval("notPay") %></td><td><%# Eval("userPrice") %></td><td><%# Eval("agentName") %></td><td><a href="admin_UserPayList.aspx?userID=<%# Eval("id") %>">结算</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
