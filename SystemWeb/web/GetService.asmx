<%@ WebService Language="C#" Class="GetService" %>
