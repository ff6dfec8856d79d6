<%@ Page Language="C#" Inherits="Agent_logout" %>
