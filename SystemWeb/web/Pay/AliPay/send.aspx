<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_AliPay_send" %>
