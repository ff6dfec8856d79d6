<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemWeb.Pay_721k_Callback" %>
