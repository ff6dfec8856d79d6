<%@ Page Language="C#" Inherits="admin_admin_ClearingRecord" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>付款记录</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>账号</th><th>开户名</th><th>开户银行</th><th>银行卡号</th><th>金额</th><th>备注</th><th>时间</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("bankName") %></td><td><%# Eval("bankType") %></td><td><%# Eval("bankCard") %></td><td><%# Eval("payMoney") %></td><td><%# Eval("remark") %></td><td><%# Eval("payDate") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
