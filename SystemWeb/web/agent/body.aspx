<%@ Page Language="C#" Inherits="Agent_body" %>
<html><head><title>欢迎</title></head><body><form id="form1" runat="server"><p>欢迎使用代理管理后台</p></form></body></html>
