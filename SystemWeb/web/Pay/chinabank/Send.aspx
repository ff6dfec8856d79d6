<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_chinabank_Send" %>
<html>
<head><title>网银在线</title></head>
<body onload="document.E_FORM.submit()">
<form name="E_FORM" method="post" action="https://pay3.chinabank.com.cn/PayGate">
<input type="hidden" name="v_mid" value="<%= v_mid %>" />
<input type="hidden" name="v_oid" value="<%= Server.HtmlEncode(v_oid) %>" />
<input type="hidden" name="v_amount" value="<%= Server.HtmlEncode(v_amount) %>" />
<input type="hidden" name="v_moneytype" value="<%= v_moneytype %>" />
<input type="hidden" name="v_url" value="<%= v_url %>" />
<input type="hidden" name="v_md5info" value="<%= v_md5info %>" />
<input type="hidden" name="v_rcvname" value="<%= v_rcvname %>" /><input type="hidden" name="v_rcvaddr" value="<%= v_rcvaddr %>" />
<input type="hidden" name="v_rcvtel" value="<%= v_rcvtel %>" /><input type="hidden" name="v_rcvpost" value="<%= v_rcvpost %>" />
<input type="hidden" name="v_rcvemail" value="<%= v_rcvemail %>" /><input type="hidden" name="v_rcvmobile" value="<%= v_rcvmobile %>" />
<input type="hidden" name="v_ordername" value="<%= v_ordername %>" /><input type="hidden" name="v_orderaddr" value="<%= v_orderaddr %>" />
<input type="hidden" name="v_ordertel" value="<%= v_ordertel %>" /><input type="hidden" name="v_orderpost" value="<%= v_orderpost %>" />
<input type="hidden" name="v_orderemail" value="<%= v_orderemail %>" /><input type="hidden" name="v_ordermobile" value="<%= v_ordermobile %>" />
<input type="hidden" name="remark1" value="<%= remark1 %>" /><input type="hidden" name="remark2" value="<%= remark2 %>" />
</form>
</body>
</html>
