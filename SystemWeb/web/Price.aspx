<%@ Page Language="C#" Inherits="Price" %>
<html><head><title>价格</title></head><body><h1>价格</h1><p><a href="Default.aspx">首页</a></p></body></html>
