<%@ Control Language="C#" Inherits="FootUserControl" %>
<div><a href="<%= siteUrl %>"><%= siteName %></a> <asp:Label ID="labSupport" runat="server" /></div>
