<%@ Page Language="C#" Inherits="UserApp_serverGroups" %>
<html>
<head><title>分区分组</title></head>
<body>
<form id="form1" runat="server">
<p><a href="ModifyServerGroupPage.aspx?type=add">添加分组</a></p>
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="groupName" HeaderText="分组名称" />
<asp:BoundField DataField="payUrls" HeaderText="充值地址" HtmlEncode="false" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="GameList.aspx?gid=<%# Eval("id") %>">分区</a>
<a href="ModifyServerGroupPage.aspx?type=edit&groupid=<%# Eval("id") %>">编辑</a>
<a href="ModifyServerGroupPage.aspx?type=delete&groupid=<%# Eval("id") %>">删除</a>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
