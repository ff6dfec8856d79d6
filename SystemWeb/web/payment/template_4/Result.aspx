<%@ Page Language="C#" Inherits="SystemWeb.temp_Result" %>
<html>
<head><title>充值结果</title></head>
<body>
<form id="form1" runat="server">
<p><%= siteName %></p>
<p><%= orderNoAry %></p><p><%= orderNoAry2 %></p><p><%= orderNoAry3 %></p><p><%= orderNoAry4 %></p>
<p><%= sysMsg %></p>
</form>
</body>
</html>
