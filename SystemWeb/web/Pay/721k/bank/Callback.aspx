<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_JxPay_bank_Callback" %>
