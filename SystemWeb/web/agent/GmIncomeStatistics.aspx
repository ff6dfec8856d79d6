<%@ Page Language="C#" Inherits="Agent_GmIncomeStatistics" %>
<html>
<head><title>商户收入统计</title></head>
<body>
<form id="form1" runat="server">
商户：<asp:TextBox ID="txtUserName" runat="server" />
日期：<input type="text" id="txtDateBegin" runat="server" /> - <input type="text" id="txtDateEnd" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="userName" HeaderText="商户" />
<asp:BoundField DataField="price" HeaderText="充值金额" />
<asp:BoundField DataField="userPrice" HeaderText="商户收入" />
<asp:BoundField DataField="agentPrice" HeaderText="代理收入" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
