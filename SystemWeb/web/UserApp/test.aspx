<%@ Page Language="C#" MasterPageFile="~/UserApp/MasterPage.master" Inherits="UserApp_test" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server"></asp:Content>
