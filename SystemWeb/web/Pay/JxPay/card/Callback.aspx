<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_JxPay_card_Callback" %>
