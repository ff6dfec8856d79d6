<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_TenPay_ShowPay" %>
<html>
<head><title>支付结果</title></head>
<body>
<form id="form1" runat="server">
<p>支付成功!,请到指定NPC领取元宝</p>
</form>
</body>
</html>
