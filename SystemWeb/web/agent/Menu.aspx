<%@ Page Language="C#" Inherits="Agent_Menu" %>
<html>
<head><title>菜单</title></head>
<body>
<form id="form1" runat="server">
<p><%= siteName %> <a href="<%= siteUrl %>" target="_blank"><%= siteUrl %></a></p>
<p>代理：<%= agentName %>（<%= name %>）</p>
<ul>
<li><a href="body.aspx" target="body">首页</a></li>
<li><a href="AddGm.aspx" target="body">添加商户</a></li>
<li><a href="GmList.aspx" target="body">商户列表</a></li>
<li><a href="Order.aspx?status=1" target="body">成功订单</a></li>
<li><a href="Order.aspx?status=0" target="body">失败订单</a></li>
<li><a href="GmIncomeStatistics.aspx" target="body">商户收入统计</a></li>
<li><a href="InterfaceStatistics.aspx" target="body">通道统计</a></li>
<li><a href="DeductionOrder.aspx" target="body">商户扣量</a></li>
<li><a href="SysDeduction.aspx" target="body">默认扣量</a></li>
<li><a href="Finance.aspx" target="body">财务信息</a></li>
<li><a href="Reckoning.aspx" target="body">申请结算</a></li>
<li><a href="Complaints.aspx" target="body">投诉留言</a></li>
<li><a href="AgentInfo.aspx" target="body">代理资料</a></li>
<li><a href="Password.aspx" target="body">修改密码</a></li>
<li><a href="logout.aspx" target="_top">退出</a></li>
</ul>
</form>
</body>
</html>
