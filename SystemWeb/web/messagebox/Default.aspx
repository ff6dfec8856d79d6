<%@ Page Language="C#" Inherits="SystemWeb.messagebox_Default" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>留言</title></head>
<body>
<form id="form1" runat="server">
<script type="text/javascript">function Calendar(id) { return true; }</script>
游戏区：<asp:TextBox ID="tbSoftName" runat="server" /><br />
游戏账号：<asp:TextBox ID="tbName" runat="server" /><br />
QQ：<asp:TextBox ID="tbQQ" runat="server" /><br />
类型：<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem>充值未到账</asp:ListItem><asp:ListItem>投诉</asp:ListItem><asp:ListItem>留言</asp:ListItem></asp:DropDownList><br />
时间：<asp:TextBox ID="tbtime" runat="server" /><asp:DropDownList ID="ddlHours" runat="server" />时<asp:DropDownList ID="ddlMinutes" runat="server" />分<br />
详细描述：<asp:TextBox ID="tbDescription" runat="server" TextMode="MultiLine" /><br />
<asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="HiddenField2" runat="server" /><asp:HiddenField ID="HiddenField3" runat="server" />
<asp:ImageButton ID="btnSubmit" runat="server" AlternateText="提交" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
