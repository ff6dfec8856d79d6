<%@ Page Language="C#" Inherits="SystemWeb.UserApp.userBfyb" %>
