<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_TenPay_payresult" %>
