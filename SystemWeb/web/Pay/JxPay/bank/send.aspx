<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_JxPay_bank_send" %>
<html>
<head><title>19pay</title></head>
<body onload="document.payform.submit()">
<form name="payform" method="post" action="<%= payurl %>">
<input type="hidden" name="version_id" value="<%= Server.HtmlEncode(version_id) %>" />
<input type="hidden" name="merchant_id" value="<%= Server.HtmlEncode(merchant_id) %>" />
<input type="hidden" name="order_date" value="<%= Server.HtmlEncode(order_date) %>" />
<input type="hidden" name="order_id" value="<%= Server.HtmlEncode(order_id) %>" />
<input type="hidden" name="amount" value="<%= Server.HtmlEncode(amount) %>" />
<input type="hidden" name="currency" value="<%= Server.HtmlEncode(currency) %>" />
<input type="hidden" name="returl" value="<%= Server.HtmlEncode(returl) %>" />
<input type="hidden" name="pm_id" value="<%= Server.HtmlEncode(pm_id) %>" />
<input type="hidden" name="pc_id" value="<%= Server.HtmlEncode(pc_id) %>" />
<input type="hidden" name="order_pdesc" value="<%= Server.HtmlEncode(order_pdesc) %>" />
<input type="hidden" name="user_name" value="<%= Server.HtmlEncode(user_name) %>" />
<input type="hidden" name="user_phone" value="<%= Server.HtmlEncode(user_phone) %>" />
<input type="hidden" name="user_mobile" value="<%= Server.HtmlEncode(user_mobile) %>" />
<input type="hidden" name="user_email" value="<%= Server.HtmlEncode(user_email) %>" />
<input type="hidden" name="order_pname" value="<%= Server.HtmlEncode(order_pname) %>" />
<input type="hidden" name="notify_url" value="<%= Server.HtmlEncode(notify_url) %>" />
<input type="hidden" name="verifystring" value="<%= Server.HtmlEncode(verifystring) %>" />
</form>
</body>
</html>
