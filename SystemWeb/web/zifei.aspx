<%@ Page Language="C#" Inherits="SystemWeb.zifei" %>
<%@ Register Src="~/HeadUserControl.ascx" TagName="HeadUserControl" TagPrefix="uc" %>
<%@ Register Src="~/FootUserControl.ascx" TagName="FootUserControl" TagPrefix="uc" %>
<html>
<head><title>资费</title></head>
<body>
<form id="form1" runat="server">
<uc:HeadUserControl ID="HeadUserControl1" runat="server" />
<h1><%= siteName %> 资费</h1><p><%= siteUrl %></p>
<uc:FootUserControl ID="FootUserControl1" runat="server" />
</form>
</body>
</html>
