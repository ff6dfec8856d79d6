<%@ Page Language="C#" Inherits="SystemWeb.admin.admin_EditOrder" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>修改订单状态</title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
