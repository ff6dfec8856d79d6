<%@ Page Language="C#" Inherits="admin_admin_UserPayList" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>商户结算</title></head>
<body>
<form id="myform" runat="server">
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>开户名</th><th>开户银行</th><th>银行卡号</th><th>已付</th><th>未付</th><th>付款金额</th><th>备注</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><asp:Literal ID="liUserID" runat="server" Text='<%# Eval("id") %>' /></td><td><%# Eval("userName") %></td><td><%# Eval("bankUser") %></td><td><%# Eval("bankType") %></td><td><%# Eval("bankCard") %></td><td><%# Eval("pay") %></td><td><%# Eval("notPay") %></td><td><asp:TextBox ID="txtPayMoney" runat="server" /></td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Button ID="BtnPay" runat="server" Text="结 算" OnClick="BtnPay_Click" />
</form>
</body>
</html>
