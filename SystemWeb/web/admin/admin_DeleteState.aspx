<%@ Page Language="C#" Inherits="admin_admin_DeleteState" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>清理发送记录</title></head>
<body>
<form id="myform" runat="server">
清理此日期之前的记录：<input id="txtDate" type="text" runat="server" />
<asp:DropDownList ID="dropState" runat="server"><asp:ListItem Value="0">失败</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem></asp:DropDownList>
<asp:Button ID="btn_Submit" runat="server" Text="清 理" OnClick="btn_Submit_Click" />
</form>
</body>
</html>
