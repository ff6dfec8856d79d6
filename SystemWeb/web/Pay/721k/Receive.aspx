<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_chinabank_Receive" %>
