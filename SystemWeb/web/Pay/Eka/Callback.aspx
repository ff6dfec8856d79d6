<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_Eka_Callback" %>
