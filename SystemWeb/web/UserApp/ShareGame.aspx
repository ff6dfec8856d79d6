<%@ Page Language="C#" Inherits="UserApp_ShareGame" %>
<html>
<head><title>共享分区</title></head>
<body>
<form id="form1" runat="server">
<p>分区：<%= gameName %></p>
<asp:HiddenField ID="hidGroupID" runat="server" />
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false" OnRowDataBound="MGrid_RowDataBound">
<Columns>
<asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="groupName" HeaderText="分组名称" />
</Columns>
</asp:GridView>
<asp:Button ID="btnShare" runat="server" Text="保存" OnClick="btnShare_Click" />
</form>
</body>
</html>
