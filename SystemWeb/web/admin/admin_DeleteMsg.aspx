<%@ Page Language="C#" Inherits="admin_admin_DeleteMsg" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>删除</title></head>
<body>

</body>
</html>
