<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_RalvaTec_bank_idx" %>
<html>
<head><title>网银支付</title></head>
<body>
<% if (billNo != "") { %>
<p>订单号 <%= Server.HtmlEncode(billNo) %> 金额 <%= Server.HtmlEncode(money) %></p>
<p><a id="buy" href="<%= Server.HtmlEncode(com.ralvatec.bank.Buy.CreateBuyUrl(billNo, money, "CNY", "GamePay", "GamePay", "GamePay", returnUrl, "0", "", banktype, "1")) %>">前往银行支付</a></p>
<script type="text/javascript">location.href = document.getElementById('buy').href;</script>
<% } %>
</body>
</html>
