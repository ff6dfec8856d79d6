<%@ Page Language="C#" Inherits="UserApp_EditGame" %>
