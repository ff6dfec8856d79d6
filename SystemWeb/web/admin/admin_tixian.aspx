<%@ Page Language="C#" Inherits="admin_admin_tixian" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>提现申请</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>开户银行</th><th>开户名</th><th>银行卡号</th><th>金额</th><th>实际到账</th><th>已付</th><th>申请时间</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("bankType") %></td><td><%# Eval("bankUser") %></td><td><%# Eval("bankCard") %></td><td><%# Eval("money") %></td><td><%# Eval("actmoney") %></td><td><%# Eval("pay") %></td><td><%# Eval("createtime") %></td><td><a href="admin_tixian_jiesuan.aspx?tid=<%# Eval("id") %>">结算</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" UrlPaging="true" UrlPageIndexName="pageindex" PageSize="20" />
</form>
</body>
</html>
