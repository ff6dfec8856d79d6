<%@ Page Language="C#" Inherits="UserApp_getGifTypeSQLTemplate" %>
