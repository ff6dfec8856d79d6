<%@ Page Language="C#" Inherits="admin_admin_YbState" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>元宝发送记录</title></head>
<body>
<form id="myform" runat="server">
开始日期：<input id="txtDateBegin" type="text" runat="server" /> 结束日期：<input id="txtDateEnd" type="text" runat="server" />
商户：<asp:TextBox ID="txtUserName" runat="server" /> 游戏账号：<asp:TextBox ID="txtGameUser" runat="server" />
支付方式：<asp:DropDownList ID="dropPayType" runat="server" /> 订单号：<asp:TextBox ID="txtOrderNo" runat="server" /> 发送码：<asp:TextBox ID="txtSendCode" runat="server" />
状态：<asp:DropDownList ID="dropState" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">失败</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem></asp:DropDownList>
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Repeater ID="repList" runat="server">
<HeaderTemplate><table border="1">
<tr><th>商户</th><th>游戏</th><th>游戏账号</th><th>订单号</th><th>支付方式</th><th>发送码</th><th>金额</th><th>订单时间</th><th>状态</th><th>发送时间</th></tr>
</HeaderTemplate>
<ItemTemplate>
<tr><td><%# Eval("userName") %></td><td><%# Eval("gameName") %></td><td><%# Eval("gameUser") %></td><td><%# Eval("orderNo") %></td><td><%# Eval("type") %></td><td><%# Eval("sendCode") %></td><td><%# Eval("price") %></td><td><%# Eval("orderDate") %></td><td><%# Eval("state") %></td><td><%# Eval("createDate") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<webdiyer:AspNetPager ID="ListPage" runat="server" PageSize="18" OnPageChanging="ListPage_PageChanging" />
</form>
</body>
</html>
