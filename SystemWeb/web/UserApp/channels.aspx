<%@ Page Language="C#" Inherits="UserApp_channels" %>
<html>
<head><title>支付通道</title></head>
<body>
<table>
<tr><th>通道</th><th>费率</th><th>自定义费率</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("pname") %></td><td><%# Eval("percentage") %></td><td><%# Eval("custPer") %></td><td><%# Eval("status").ToString() == "1" ? "开启" : "关闭" %></td>
<td><a href="changeState.aspx?id=<%# Eval("id") %>&s=<%# Eval("status") %>&bid=<%# Eval("bid") %>"><%# Eval("status").ToString() == "1" ? "关闭" : "开启" %></a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</body>
</html>
