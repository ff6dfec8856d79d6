<%@ Page Language="C#" Inherits="admin_admin_message_reply" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>回复</title></head>
<body>
<form id="myform" runat="server">
<div><%= content %></div>
<textarea id="replyData" runat="server" cols="60" rows="6"></textarea><br />
<input type="hidden" name="hidpost" value="1" />
<input type="submit" value="回 复" />
</form>
</body>
</html>
