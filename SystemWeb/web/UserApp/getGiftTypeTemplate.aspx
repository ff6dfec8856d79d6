<%@ Page Language="C#" Inherits="UserApp_getGiftTypeTemplate" %>
