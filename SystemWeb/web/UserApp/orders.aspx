<%@ Page Language="C#" Inherits="UserApp_orders" %>
<html>
<head><title>订单查询</title></head>
<body>
<form id="form1" runat="server">
时间：<asp:TextBox ID="startdate" runat="server" /> - <asp:TextBox ID="enddate" runat="server" /><br />
订单号：<asp:TextBox ID="orderid" runat="server" />
充值账号：<asp:TextBox ID="username" runat="server" />
支付号码：<asp:TextBox ID="paynumber" runat="server" /><br />
分区：<asp:DropDownList ID="server" runat="server" />
分组：<asp:DropDownList ID="dropGroup" runat="server" />
渠道：<asp:DropDownList ID="channel" runat="server" />
状态：<asp:DropDownList ID="status" runat="server"><asp:ListItem Value="88">全部</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="0">失败</asp:ListItem></asp:DropDownList>
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="导出Excel" OnClick="Button2_Click" />
<p>记录数：<%= recordnum %> 充值面值：<%= priceList %> 实得金额：<%= moneylist %></p>
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20">
<PagerSettings Visible="false" />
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
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="userBf.aspx?orderNo=<%# Eval("orderNo") %>&url=orders.aspx">补发</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:LinkButton ID="lbFirst" runat="server" CommandArgument="Fist" OnClick="PageButtonClick">首页</asp:LinkButton>
<asp:LinkButton ID="lbPrev" runat="server" CommandArgument="Prev" OnClick="PageButtonClick">上一页</asp:LinkButton>
<asp:LinkButton ID="lbNext" runat="server" CommandArgument="Next" OnClick="PageButtonClick">下一页</asp:LinkButton>
<asp:LinkButton ID="lbLast" runat="server" CommandArgument="Last" OnClick="PageButtonClick">尾页</asp:LinkButton>
</form>
</body>
</html>
