<%@ Page Language="C#" Inherits="admin_admin_DeleteRecord" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>清理记录</title></head>
<body>
<form id="Form1" runat="server">
日期：<input id="txtDate" type="text" runat="server" />
<select id="ddlType" runat="server">
<option value="1">结算记录</option><option value="2">付款记录</option><option value="3">商户已付金额清零</option>
</select>
<asp:Button ID="btn_Search" runat="server" Text="清 理" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
