<%@ Page Language="C#" Inherits="UserApp_detailcont_ajax" %>
