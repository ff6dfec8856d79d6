<%@ Page Language="C#" Inherits="admin_admin_OrderStatistics" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>按天统计</title><script type="text/javascript" src="../FusionCharts/FusionCharts.js"></script></head>
<body>
<form id="myform" runat="server">
日期：<input id="txtStartDate" type="text" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Literal ID="Literal1" runat="server" />
</form>
</body>
</html>
