<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_RalvaTec_card_Callback" %>
