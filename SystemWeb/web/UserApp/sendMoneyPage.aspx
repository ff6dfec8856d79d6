<%@ Page Language="C#" Inherits="UserApp_sendMoneyPage" %>
<html>
<head><title>GM补发</title></head>
<body>
<form id="form1" runat="server">
分区：<asp:DropDownList ID="myserver" runat="server" AutoPostBack="true" OnSelectedIndexChanged="server_SelectedIndexChanged" /> 游戏币余额：<%= useryb %><br />
玩家账号：<asp:TextBox ID="username" runat="server" /><br />
补发金额：<asp:TextBox ID="money" runat="server" /><br />
赠送比例(%)：<asp:TextBox ID="giftScale" runat="server" /><br />
<asp:Button ID="btn_Submit" runat="server" Text="补发" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
