<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_RalvaTec_bank_Callback" %>
