<%@ Page Language="C#" Inherits="admin_admin_body" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理后台</title></head>
<body>
<h3><%= siteName %> 管理后台</h3>
欢迎使用。
</body>
</html>
