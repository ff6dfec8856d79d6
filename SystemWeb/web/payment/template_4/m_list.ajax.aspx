<%@ Page Language="C#" AutoEventWireup="true" Inherits="payment_template_4_m_list_ajax" %>
