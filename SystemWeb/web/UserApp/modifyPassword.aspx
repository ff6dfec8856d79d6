<%@ Page Language="C#" Inherits="UserApp_modifyPassword" %>
