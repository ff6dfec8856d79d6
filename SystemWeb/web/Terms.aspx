<%@ Page Language="C#" Inherits="Terms" %>
<html><head><title>服务条款</title></head><body><h1><%= siteName %> 服务条款</h1><p><a href="Default.aspx">首页</a></p></body></html>
