<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_kb_sx_Return" %>
