<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemWeb.Pay.payment.template_1.comCard" %>
