<%@ Page Language="C#" Inherits="Agent_InterfaceStatistics" %>
<html>
<head><title>通道统计</title></head>
<body>
<form id="form1" runat="server">
商户：<asp:TextBox ID="txtUserName" runat="server" />
日期：<input type="text" id="txtDateBegin" runat="server" /> - <input type="text" id="txtDateEnd" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="type" HeaderText="充值通道" />
<asp:BoundField DataField="countOrder" HeaderText="订单数" />
<asp:BoundField DataField="price" HeaderText="金额" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
