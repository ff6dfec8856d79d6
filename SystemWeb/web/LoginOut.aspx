<%@ Page Language="C#" Inherits="LoginOut" %>
<html><head><title>退出</title></head><body><form id="form1" runat="server"></form></body></html>
