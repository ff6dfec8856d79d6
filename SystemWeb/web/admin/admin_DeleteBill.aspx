<%@ Page Language="C#" Inherits="admin_admin_DeleteBill" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>清理订单</title></head>
<body>
<form id="myform" runat="server">
清理此日期之前的订单：<input id="txtDate" type="text" runat="server" />
<select id="ddlType" runat="server">
<option value="succ">成功订单</option><option value="wait">等待付款订单</option><option value="fail">失败订单</option><option value="deduct">扣单订单</option><option value="sysdeduct">系统扣单订单</option>
</select>
<asp:Button ID="btn_Submit" runat="server" Text="清 理" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
