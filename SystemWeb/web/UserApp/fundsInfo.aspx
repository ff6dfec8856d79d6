<%@ Page Language="C#" Inherits="UserApp_fundsInfo" %>
<html>
<head><title>资金信息</title></head>
<body>
<p>今日收入：<%= todayincomemoney %></p>
<p>可用余额：<%= accountkeyong %></p>
<p>提现中金额：<%= tixianzhongjine %></p>
</body>
</html>
