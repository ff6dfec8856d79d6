<%@ Page Language="C#" Inherits="UserApp_changeState" %>
