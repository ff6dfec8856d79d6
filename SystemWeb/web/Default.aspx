<%@ Page Language="C#" %>
<%@ Register Src="~/HeadUserControl.ascx" TagName="HeadUserControl" TagPrefix="uc" %>
<%@ Register Src="~/FootUserControl.ascx" TagName="FootUserControl" TagPrefix="uc" %>
<html>
<head><title>首页</title></head>
<body>
<form id="form1" runat="server">
<uc:HeadUserControl ID="HeadUserControl1" runat="server" />
<p><a href="Price.aspx">价格</a> <a href="zifei.aspx">资费</a> <a href="Terms.aspx">服务条款</a> <a href="Register.aspx">商户注册</a> <a href="agent/Default.aspx">代理登录</a></p>
<uc:FootUserControl ID="FootUserControl1" runat="server" />
</form>
</body>
</html>
