<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pay_Cz" %>
<html>
<head><title><%= siteName %></title></head>
<body>
<form id="form1" runat="server">
<p>游戏 <asp:Label ID="labGameName" runat="server" /> 充值方式 <asp:Label ID="labPayType" runat="server" /></p>
<p>帐号 <asp:Label ID="labGameUserName" runat="server" /> QQ <asp:Label ID="labQQ" runat="server" /></p>
<p><asp:Label ID="labYuanbao" runat="server" /> <asp:Label ID="labJiangli" runat="server" /></p>
<p>金额 <asp:DropDownList ID="dropMoney" runat="server" /></p>
<p>卡号 <asp:TextBox ID="txtCardNo" runat="server" /></p>
<p>密码 <asp:TextBox ID="txtPass" runat="server" /></p>
<asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
