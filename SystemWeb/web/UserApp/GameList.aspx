<%@ Page Language="C#" Inherits="UserApp_GameList" %>
<html>
<head><title><%= type %></title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false" OnRowDataBound="MGrid_RowDataBound">
<Columns>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="gameName" HeaderText="分区名称" />
<asp:BoundField DataField="host" HeaderText="地址" />
<asp:BoundField DataField="port" HeaderText="端口" />
<asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="txtSort" runat="server" Text='<%# Eval("sort") %>' Width="40" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="EditGame.aspx?type=<%# Eval("gameType") %>&gameid=<%# Eval("id") %>">删除</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Button ID="btnEdit" runat="server" Text="保存排序" OnClick="btnEdit_Click" />
</form>
</body>
</html>
