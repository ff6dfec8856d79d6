<%@ Page Language="C#" Inherits="admin_admin_tixian_jiesuan" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>提现结算</title></head>
<body>
<form id="myform" runat="server">
商户：<%= gmaccount %><br />
开户名：<%= bankUser %><br />
开户银行：<%= bankType %><br />
银行卡号：<%= bankCard %><br />
已付：<%= pay %><br />
提现金额：<%= money %><br />
实际到账：<%= actmoney %><br />
<asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="HiddenField2" runat="server" /><asp:HiddenField ID="HiddenField3" runat="server" />
<asp:Button ID="BtnPay" runat="server" Text="确认支付" OnClick="BtnPay_Click" />
<asp:Button ID="BtnSettlement" runat="server" Text="返 回" OnClick="BtnSettlement_Click" />
</form>
</body>
</html>
