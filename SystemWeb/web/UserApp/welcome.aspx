<%@ Page Language="C#" Inherits="UserApp_welcome" %>
<html>
<head><title>首页</title></head>
<body>
<form id="form1" runat="server">
<p>今日充值：<%= todayrechangemoney %> 今日收入：<%= todayincomemoney %></p>
<p>昨日充值：<%= yestodayrechangemoney %> 昨日收入：<%= yestodayincomemoney %></p>
<p>账户余额：<%= accountbalance %> 可用余额：<%= accountkeyong %> 提现中：<%= tixianzhongjine %> 成功未发：<%= chenggongweifa %></p>
<p>客服：<%= kef1 %> <%= kef2 %> <%= kef3 %> 投诉：<%= tousu %> 财务：<%= caiwu %> 技术：<%= jishu %></p>
<p>未读投诉：<%= messagenum %> 网址：<%= url %></p>
<p>商户密钥：<asp:HiddenField ID="userkey" runat="server" /><%= userkey.Value %>
<asp:LinkButton ID="lbtnUpdateKey" runat="server" OnClick="lbtnUpdateKey_Click">重新生成密钥</asp:LinkButton></p>
<h3>公告</h3>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><%# Eval("title") %> <%# Eval("time") %></p></ItemTemplate></asp:Repeater>
<h3>通知</h3>
<asp:Repeater ID="Repeater3" runat="server"><ItemTemplate><p><%# Eval("title") %> <%# Eval("time") %></p></ItemTemplate></asp:Repeater>
<h3>最近20笔成功订单</h3>
<asp:Button ID="Button2" runat="server" Text="导出Excel" OnClick="Button2_Click" />
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="orderNo" HeaderText="订单号码" />
<asp:BoundField DataField="gameUser" HeaderText="充值账号" />
<asp:BoundField DataField="gameName" HeaderText="所属分区" />
<asp:BoundField DataField="type" HeaderText="充值方式" />
<asp:BoundField DataField="sendCode" HeaderText="支付号码" />
<asp:BoundField DataField="price" HeaderText="充值金额" />
<asp:BoundField DataField="userPrice" HeaderText="实得金额" />
<asp:BoundField DataField="createDate" HeaderText="充值时间" />
<asp:TemplateField HeaderText="订单状态"><ItemTemplate><%# getStatus(Eval("status").ToString()) %></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
