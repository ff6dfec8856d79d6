<%@ Page Language="C#" Inherits="Agent_DeductionOrder" %>
<html>
<head><title>商户扣量</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="userID" HeaderText="商户ID" />
<asp:BoundField DataField="userName" HeaderText="商户" />
<asp:BoundField DataField="cardCount" HeaderText="点卡扣量(%)" />
<asp:BoundField DataField="mobileCount" HeaderText="短信扣量(%)" />
<asp:BoundField DataField="createDate" HeaderText="设置时间" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="EditDeduction.aspx?id=<%# Eval("userID") %>">设置</a>
<a href="EditDeduction.aspx?id=<%# Eval("userID") %>&type=delete">删除</a>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
