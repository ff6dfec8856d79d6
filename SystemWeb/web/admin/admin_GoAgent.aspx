<%@ Page Language="C#" Inherits="admin_admin_GoAgent" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>进入代理后台</title></head>
<body>

</body>
</html>
