<%@ Page Language="C#" Inherits="Sys_Ip" %>
