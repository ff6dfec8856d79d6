<%@ Page Language="C#" %>
<html>
<head><title>代理后台</title></head>
<frameset cols="180,*">
<frame name="menu" src="Menu.aspx" />
<frame name="body" src="body.aspx" />
</frameset>
</html>
