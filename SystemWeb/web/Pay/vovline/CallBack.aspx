<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_vovline_CallBack" %>
