<%@ Page Language="C#" Inherits="Agent_Complaints" %>
<html>
<head><title>投诉留言</title></head>
<body>
<form id="form1" runat="server">
类型：<asp:DropDownList ID="dropType" runat="server"><asp:ListItem Value="0">投诉</asp:ListItem><asp:ListItem Value="1">留言</asp:ListItem></asp:DropDownList><br />
内容：<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="BtnSubmit" runat="server" Text="提交" OnClick="BtnSubmit_Click" />
<table>
<tr><th>内容</th><th>时间</th><th>回复</th><th>回复时间</th></tr>
<asp:Repeater ID="MGrid" runat="server"><ItemTemplate>
<tr><td><%# Eval("sendMsg") %></td><td><%# Eval("sendDate") %></td><td><%# Eval("replyMsg") %></td><td><%# Eval("replyDate") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</form>
</body>
</html>
