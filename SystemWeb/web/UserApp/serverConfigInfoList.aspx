<%@ Page Language="C#" Inherits="UserApp_serverConfigInfoList" %>
<html>
<head><title>充值模板</title></head>
<body>
<p><a href="ChooseConfigPage.aspx">添加模板</a></p>
<table>
<tr><th>ID</th><th>模板名称</th><th>游戏类型</th><th>添加时间</th><th></th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("ID") %></td><td><%# Eval("TemplateName") %></td><td><%# Eval("gametype") %></td><td><%# Eval("addtime") %></td><td><a href="modifyServerConfigInfoPage.aspx?id=<%# Eval("ID") %>">编辑</a> <a href="deleteServerConfigInfo.aspx?id=<%# Eval("ID") %>">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
<asp:Repeater ID="Repeater2" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("templatename") %></td><td><%# Eval("gametype") %></td><td><%# Eval("addtime") %></td><td><a href="modifySQLServerConfigInfoPage.aspx?id=<%# Eval("id") %>">编辑</a> <a href="deleteServerConfigInfo.aspx?sql=1&id=<%# Eval("id") %>">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</body>
</html>
