<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_cardla_Receive" %>
