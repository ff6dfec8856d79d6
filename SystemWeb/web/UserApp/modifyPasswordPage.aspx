<%@ Page Language="C#" Inherits="UserApp_modifyPasswordPage" %>
<html>
<head><title>修改密码</title></head>
<body>
<form method="post" action="modifyPassword.aspx">
原密码：<input type="password" name="oldpwd" /><br />
新密码：<input type="password" name="newpwd" /><br />
确认密码：<input type="password" name="newpwd1" /><br />
<input type="submit" value="修改" />
</form>
</body>
</html>
