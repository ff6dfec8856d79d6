<%@ Page Language="C#" Inherits="UserApp_EMailNotice" %>
<html>
<head><title>邮件通知</title></head>
<body>
<p>对账通知：<%= duizhang %></p>
<p>结算通知：<%= jiesuan %></p>
<p>通知邮箱：<%= djemail %></p>
</body>
</html>
