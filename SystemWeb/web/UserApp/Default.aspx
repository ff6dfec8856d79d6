<%@ Page Language="C#" Inherits="UserApp_Default" %>
<html>
<head><title>商户后台</title></head>
<body>
<p>
<a href="welcome.aspx" target="main">首页</a> |
<a href="orders.aspx" target="main">订单查询</a> |
<a href="fundsInfo.aspx" target="main">资金信息</a> |
<a href="applySettlingPage.aspx" target="main">申请提现</a> |
<a href="settlingList.aspx" target="main">提现记录</a> |
<a href="channels.aspx" target="main">支付通道</a> |
<a href="serverGroups.aspx" target="main">分区分组</a> |
<a href="servers.aspx" target="main">分区管理</a> |
<a href="serverConfigInfoList.aspx" target="main">充值模板</a> |
<a href="sendMoneyPage.aspx" target="main">GM补发</a> |
<a href="accountInfo.aspx" target="main">账户信息</a> |
<a href="EMailNotice.aspx" target="main">邮件通知</a> |
<a href="modifyPasswordPage.aspx" target="main">修改密码</a> |
<a href="LoginOut.aspx" target="_top">退出</a>
</p>
<iframe name="main" src="welcome.aspx" width="100%" height="800"></iframe>
</body>
</html>
