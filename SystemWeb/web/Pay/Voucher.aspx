<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_Voucher" %>
<html>
<head><title><%= siteName %></title></head>
<body>
<form id="form1" runat="server">
<p><%= gameName %> 一元人民币=<%= yuanbao %><%= Currency %></p>
<asp:GridView ID="Pays" runat="server" AutoGenerateColumns="false" OnRowDataBound="Pays_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:Label ID="LabRadio" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="id" HeaderText="id" />
<asp:BoundField DataField="pname" HeaderText="充值方式" />
<asp:BoundField DataField="jiangli" HeaderText="奖励" />
</Columns>
</asp:GridView>
<p>游戏帐号 <asp:TextBox ID="txtUserID" runat="server" /></p>
<p>确认帐号 <asp:TextBox ID="txtConfirm" runat="server" /></p>
<p>QQ <asp:TextBox ID="txtQQ" runat="server" /></p>
<asp:Button ID="btnSubmit" runat="server" Text="下一步" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
