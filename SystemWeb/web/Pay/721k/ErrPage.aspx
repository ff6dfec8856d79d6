<%@ Page Language="C#" %>
<html>
<head><title>支付结果</title></head>
<body>
<p>支付失败</p>
</body>
</html>
