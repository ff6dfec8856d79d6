<%@ Page Language="C#" Inherits="admin_admin_TimeStatistics" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>按月统计</title><script type="text/javascript" src="../FusionCharts/FusionCharts.js"></script></head>
<body>
<form id="myform" runat="server">
<asp:DropDownList ID="ddlYear" runat="server" />
<asp:DropDownList ID="ddlMonth" runat="server"><asp:ListItem Value="1">1月</asp:ListItem><asp:ListItem Value="2">2月</asp:ListItem><asp:ListItem Value="3">3月</asp:ListItem><asp:ListItem Value="4">4月</asp:ListItem><asp:ListItem Value="5">5月</asp:ListItem><asp:ListItem Value="6">6月</asp:ListItem><asp:ListItem Value="7">7月</asp:ListItem><asp:ListItem Value="8">8月</asp:ListItem><asp:ListItem Value="9">9月</asp:ListItem><asp:ListItem Value="10">10月</asp:ListItem><asp:ListItem Value="11">11月</asp:ListItem><asp:ListItem Value="12">12月</asp:ListItem></asp:DropDownList>
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Literal ID="Literal1" runat="server" />
</form>
</body>
</html>
