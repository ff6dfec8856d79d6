<%@ Page Language="C#" Inherits="Agent_Finance" %>
<html>
<head><title>财务信息</title></head>
<body>
<form id="form1" runat="server">
<p>已结算：<%= pay %></p>
<p>未结算：<%= notPay %></p>
<p>代理佣金：<%= agentPrice %></p>
<p>商户金额：<%= userPrice %></p>
</form>
</body>
</html>
