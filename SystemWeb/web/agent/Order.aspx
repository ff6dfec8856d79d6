<%@ Page Language="C#" Inherits="Agent_Order" %>
<html>
<head><title><%= status %></title></head>
<body>
<form id="form1" runat="server">
<h3><%= status %></h3>
商户：<asp:TextBox ID="txtUserName" runat="server" />
日期：<input type="text" id="txtDateBegin" runat="server" /> - <input type="text" id="txtDateEnd" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<p>总金额：<%= orderListprice %> 商户金额：<%= userPrice %> 代理金额：<%= agentPirce %></p>
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnRowDataBound="MGrid_RowDataBound">
<PagerSettings Visible="false" />
<Columns>
<asp:BoundField DataField="orderNo" HeaderText="订单号" />
<asp:BoundField DataField="userName" HeaderText="商户" />
<asp:BoundField DataField="gameName" HeaderText="分区" />
<asp:BoundField DataField="gameUser" HeaderText="充值账号" />
<asp:BoundField DataField="type" HeaderText="充值方式" />
<asp:BoundField DataField="sendCode" HeaderText="支付号码" />
<asp:BoundField DataField="price" HeaderText="金额" />
<asp:BoundField DataField="status" HeaderText="状态" />
<asp:BoundField DataField="userPrice" HeaderText="商户金额" />
<asp:BoundField DataField="agentPrice" HeaderText="代理金额" />
<asp:BoundField DataField="createDate" HeaderText="时间" />
<asp:BoundField DataField="ybCount" HeaderText="游戏币" />
</Columns>
</asp:GridView>
<asp:LinkButton ID="lbFirst" runat="server" CommandArgument="Fist" OnClick="PageButtonClick">首页</asp:LinkButton>
<asp:LinkButton ID="lbPrev" runat="server" CommandArgument="Prev" OnClick="PageButtonClick">上一页</asp:LinkButton>
<asp:LinkButton ID="lbNext" runat="server" CommandArgument="Next" OnClick="PageButtonClick">下一页</asp:LinkButton>
<asp:LinkButton ID="lbLast" runat="server" CommandArgument="Last" OnClick="PageButtonClick">尾页</asp:LinkButton>
</form>
</body>
</html>
