<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_kb_bank_Return" %>
