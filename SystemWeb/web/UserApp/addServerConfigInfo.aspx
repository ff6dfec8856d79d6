<%@ Page Language="C#" Inherits="UserApp_addServerConfigInfo" %>
