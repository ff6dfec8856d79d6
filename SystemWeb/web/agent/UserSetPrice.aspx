<%@ Page Language="C#" Inherits="SystemWeb.admin_UserSetPrice" %>
<html>
<head><title>设置商户费率</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="pname" HeaderText="通道" />
<asp:BoundField DataField="agentpercentage" HeaderText="代理费率" />
<asp:TemplateField HeaderText="商户费率"><ItemTemplate><asp:TextBox ID="txtBili" runat="server" Text='<%# Eval("percentage") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Button ID="btnSetPrice" runat="server" Text="设置" OnClick="btnSetPrice_Click" />
<asp:Button ID="btnCancel" runat="server" Text="取消" OnClientClick="location.href='GmList.aspx';return false;" />
</form>
</body>
</html>
