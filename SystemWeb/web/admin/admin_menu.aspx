<%@ Page Language="C#" Inherits="admin_admin_menu" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>菜单</title></head>
<body>
<h4>订单</h4>
<a href="admin_Order.aspx?status=-1" target="rightMain">等待付款订单</a><br />
<a href="admin_Order.aspx?status=0" target="rightMain">失败订单</a><br />
<a href="admin_Order.aspx?status=1" target="rightMain">成功订单</a><br />
<a href="admin_Order.aspx?status=2" target="rightMain">扣单订单</a><br />
<a href="admin_Order.aspx?status=3" target="rightMain">系统扣单订单</a><br />
<a href="admin_YbState.aspx" target="rightMain">元宝发送记录</a><br />
<a href="admin_bfyb.aspx" target="rightMain">手动补发</a><br />
<a href="admin_DeleteBill.aspx" target="rightMain">清理订单</a><br />
<a href="admin_DeleteRecord.aspx" target="rightMain">清理记录</a><br />
<a href="admin_DeleteState.aspx" target="rightMain">清理发送记录</a><br />
<h4>结算</h4>
<a href="admin_UserPayList.aspx" target="rightMain">商户结算</a><br />
<a href="admin_AgentPayList.aspx" target="rightMain">代理结算</a><br />
<a href="admin_AgentSettlement.aspx" target="rightMain">代理提成</a><br />
<a href="admin_AgentKCSettlement.aspx" target="rightMain">代理扣单</a><br />
<a href="admin_UserSettlement.aspx" target="rightMain">商户收益</a><br />
<a href="admin_AgentReckoning.aspx" target="rightMain">代理结算申请</a><br />
<a href="admin_UserReckoning.aspx" target="rightMain">商户结算申请</a><br />
<a href="admin_ViewSettlementList.aspx?type=0&dd=tcjs" target="rightMain">代理提成结算记录</a><br />
<a href="admin_ViewSettlementList.aspx?type=0&dd=cdjs" target="rightMain">代理扣单结算记录</a><br />
<a href="admin_ViewSettlementList.aspx?type=1&dd=tcjs" target="rightMain">商户结算记录</a><br />
<a href="admin_ClearingRecord.aspx?type=0&id=0" target="rightMain">代理付款记录</a><br />
<a href="admin_ClearingRecord.aspx?type=1&id=0" target="rightMain">商户付款记录</a><br />
<a href="admin_PayStatistics.aspx?type=0" target="rightMain">代理付款统计</a><br />
<a href="admin_PayStatistics.aspx?type=1" target="rightMain">商户付款统计</a><br />
<a href="admin_tixian.aspx" target="rightMain">提现申请</a><br />
<h4>统计</h4>
<a href="admin_InterfaceStatistics.aspx" target="rightMain">接口统计</a><br />
<a href="admin_GameStatistics.aspx" target="rightMain">游戏统计</a><br />
<a href="admin_GameUserStatistics.aspx" target="rightMain">商户账号统计</a><br />
<a href="admin_AgentUserStatistics.aspx" target="rightMain">代理商户统计</a><br />
<a href="admin_OrderStatistics.aspx" target="rightMain">按天统计</a><br />
<a href="admin_TimeStatistics.aspx" target="rightMain">按月统计</a><br />
<h4>账户</h4>
<a href="admin_AdminList.aspx" target="rightMain">管理员</a><br />
<a href="admin_EditAdmin.aspx?type=add" target="rightMain">添加管理员</a><br />
<a href="admin_AgentList.aspx" target="rightMain">代理</a><br />
<a href="admin_UserList.aspx" target="rightMain">商户</a><br />
<a href="admin_LockedUserList.aspx" target="rightMain">锁定商户</a><br />
<h4>接口</h4>
<a href="Admin_SetInterface.aspx" target="rightMain">接口设置</a><br />
<a href="admin_InterfaceList.aspx" target="rightMain">开通的通道</a><br />
<a href="admin_StopInterfaceList.aspx" target="rightMain">停用的通道</a><br />
<h4>系统</h4>
<a href="admin_sysconfig.aspx" target="rightMain">系统配置</a><br />
<a href="admin_NewsList.aspx" target="rightMain">新闻</a><br />
<a href="admin_SysNewsList.aspx" target="rightMain">系统公告</a><br />
<a href="admin_Messages.aspx?type=0" target="rightMain">投诉</a><br />
<a href="admin_Messages.aspx?type=1" target="rightMain">留言</a><br />
<h4><a href="LoginOut.aspx" target="_top">退出</a></h4>
</body>
</html>
