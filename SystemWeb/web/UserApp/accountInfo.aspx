<%@ Page Language="C#" Inherits="UserApp_accountInfo" %>
<html>
<head><title>账户信息</title></head>
<body>
<p>用户名：<%= username %></p>
<p>收款人：<%= realname %></p>
<p>QQ：<%= qq %></p>
<p>电话：<%= telphone %></p>
<p>开户银行：<%= bankname %></p>
<p>银行卡号：<%= bankcard %></p>
</body>
</html>
