<%@ Page Language="C#" Inherits="Agent_GmList" %>
<html>
<head><title>商户列表</title></head>
<body>
<form id="form1" runat="server">
商户：<asp:TextBox ID="txtUserInfo" runat="server" />
代理：<asp:TextBox ID="txtAgentUser" runat="server" ReadOnly="true" />
余额：<asp:TextBox ID="txtMoneyFrom" runat="server" /> - <asp:TextBox ID="txtMoneyTo" runat="server" />
注册：<input type="text" id="txtRegFrom" runat="server" /> - <input type="text" id="txtRegTo" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="userName" HeaderText="商户" />
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="state" HeaderText="状态" />
<asp:BoundField DataField="siteName" HeaderText="网站" />
<asp:BoundField DataField="siteUrl" HeaderText="网址" />
<asp:BoundField DataField="agentName" HeaderText="代理" />
<asp:BoundField DataField="regTime" HeaderText="注册时间" />
<asp:BoundField DataField="lastTime" HeaderText="最后登录" />
<asp:BoundField DataField="mobile" HeaderText="短信" />
<asp:BoundField DataField="card" HeaderText="点卡" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="UserSetPrice.aspx?id=<%# Eval("id") %>">设置费率</a> <a href="EditDeduction.aspx?id=<%# Eval("id") %>">设置扣量</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
