<%@ Page Language="C#" Inherits="UserApp_LoginOut" %>
