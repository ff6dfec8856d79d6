<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_DisposeEvent" %>
