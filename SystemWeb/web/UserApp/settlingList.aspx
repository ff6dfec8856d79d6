<%@ Page Language="C#" Inherits="UserApp_settlingList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>提现记录</title></head>
<body>
<form id="form1" runat="server">
时间：<asp:TextBox ID="startdate" runat="server" /> - <asp:TextBox ID="enddate" runat="server" />
状态：<asp:DropDownList ID="type" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">未审核</asp:ListItem><asp:ListItem Value="2">已审核</asp:ListItem></asp:DropDownList>
<asp:Button ID="referButton" runat="server" Text="查询" OnClick="referButton_Click" />
<table>
<tr><th>编号</th><th>提现金额</th><th>申请时间</th><th>审核</th><th>审核时间</th><th>手续费</th><th>实际金额</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("money") %></td><td><%# Eval("createtime") %></td><td><%# Eval("ischeck").ToString() == "1" ? "已审核" : "未审核" %></td><td><%# Eval("checktime") %></td><td><%# Eval("shouxufei") %></td><td><%# Eval("actmoney") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<webdiyer:AspNetPager ID="ListPage" runat="server" PageSize="20" OnPageChanging="ListPage_PageChanging" />
</form>
</body>
</html>
