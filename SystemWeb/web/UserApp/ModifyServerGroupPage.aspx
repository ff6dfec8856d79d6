<%@ Page Language="C#" Inherits="UserApp_ModifyServerGroupPage" %>
<html>
<head><title><%= action %></title></head>
<body>
<form id="form1" runat="server">
<h3><%= action %></h3>
分组名称：<asp:TextBox ID="groupname" runat="server" /><br />
客服QQ：<asp:TextBox ID="qq" runat="server" /><br />
客服电话：<asp:TextBox ID="telphone" runat="server" /><br />
显示方式：<asp:DropDownList ID="displaytype" runat="server"><asp:ListItem Value="1">列表</asp:ListItem><asp:ListItem Value="2">下拉</asp:ListItem></asp:DropDownList><br />
显示电话：<asp:DropDownList ID="displaytel" runat="server"><asp:ListItem Value="0">不显示</asp:ListItem><asp:ListItem Value="1">显示</asp:ListItem></asp:DropDownList><br />
<asp:HiddenField ID="HidGid" runat="server" />
<asp:Button ID="referBtn" runat="server" Text="提交" OnClick="referBtn_Click" />
</form>
</body>
</html>
