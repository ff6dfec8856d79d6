<%@ Page Language="C#" Inherits="admin_main" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理后台</title></head>
<frameset cols="200,*">
<frame name="leftMenu" src="admin_menu.aspx" />
<frame name="rightMain" src="admin_body.aspx" />
</frameset>
</html>
