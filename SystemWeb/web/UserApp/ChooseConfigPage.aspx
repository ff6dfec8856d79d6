<%@ Page Language="C#" Inherits="UserApp_ChooseConfigPage" %>
<html>
<head><title>选择模板类型</title></head>
<body>
<form id="form1" runat="server">
<p><a href="AddServerConfigInfoPage.aspx?t=1">热血传奇模板</a></p>
<p><a href="AddServerConfigInfoPage.aspx?t=2">传奇世界模板</a></p>
<p><a href="modifySQLServerConfigInfoPage.aspx">SQL通用模板</a></p>
</form>
</body>
</html>
