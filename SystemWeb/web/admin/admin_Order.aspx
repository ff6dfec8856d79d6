<%@ Page Language="C#" Inherits="admin_admin_Order" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>订单管理</title></head>
<body>
<form id="myform" runat="server">
开始日期：<input id="txtDateBegin" type="text" runat="server" /> 结束日期：<input id="txtDateEnd" type="text" runat="server" />
商户：<asp:TextBox ID="txtUserName" runat="server" /> 游戏账号：<asp:TextBox ID="txtGameUser" runat="server" />
支付方式：<asp:DropDownList ID="dropPayType" runat="server" /> 订单号：<asp:TextBox ID="txtOrderNo" runat="server" /> 发送码：<asp:TextBox ID="txtSendCode" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<div>今日金额：<%= daymoney %> 今日订单总额：<%= dayCountOrderMoney %> 查询金额：<%= moneylist %></div>
<div style="<%= isOK %>">订单金额：<%= orderPirce %> 代理金额：<%= agentPrice %> 平台金额：<%= sysPrice %></div>
<div style="<%= isAgent %>">代理扣单金额：<%= agentKcMoneyList %> 代理扣单提成：<%= agentKcPrice %></div>
<div style="<%= isSys %>">系统扣单金额：<%= sysKcMoneyList %> 系统扣单提成：<%= sysKcPrice %></div>
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>ID</th><th>商户</th><th>游戏</th><th>游戏账号</th><th>订单号</th><th>状态</th><th>state</th><th>agentstate</th><th>clientstate</th><th>QQ</th><th>金额</th><th>元宝</th><th>商户金额</th><th>代理金额</th><th>平台金额</th><th>支付方式</th><th>发送码</th><th>说明</th><th>时间</th><th>操作</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("userName") %></td><td><%# Eval("gameName") %></td><td><%# Eval("gameUser") %></td><td><%# Eval("orderNo") %></td><td><%# Eval("status") %></td><td><%# Eval("state") %></td><td><%# Eval("agentstate") %></td><td><%# Eval("clientstate") %></td><td><%# Eval("qq") %></td><td><%# Eval("price") %></td><td><%# Eval("ybCount") %></td><td><%# Eval("userPrice") %></td><td><%# Eval("agentPrice") %></td><td><%# Eval("sysPrice") %></td><td><%# Eval("type") %></td><td><%# Eval("sendCode") %></td><td><%# Eval("description") %></td><td><%# Eval("createDate") %></td><td><a href="admin_EditOrder.aspx?orderNo=<%# Eval("orderNo") %>&status=1">设为成功</a> <a href="admin_EditOrder.aspx?orderNo=<%# Eval("orderNo") %>&status=2">扣单</a> <a href="admin_EditOrder.aspx?orderNo=<%# Eval("orderNo") %>&status=3">系统扣单</a></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" PageSize="18" OnPageChanging="ListPage_PageChanging" />
</form>
</body>
</html>
