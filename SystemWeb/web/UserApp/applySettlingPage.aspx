<%@ Page Language="C#" Inherits="UserApp_applySettlingPage" %>
<html>
<head><title>申请提现</title></head>
<body>
<form id="form1" runat="server">
<p>用户名：<%= userName %></p>
<p>可提现金额：<%= accountkeyong %></p>
<p>银行户名：<%= bankUser %> 开户银行：<%= bankType %> 开户行地址：<%= bankAddress %> 银行卡号：<%= bankCard %></p>
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="申请提现" OnClick="Button1_Click" />
</form>
</body>
</html>
