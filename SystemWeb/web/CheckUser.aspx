<%@ Page Language="C#" Inherits="SystemWeb.CheckUser" %>
