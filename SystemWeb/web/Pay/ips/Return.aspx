<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_ips_Return" %>
