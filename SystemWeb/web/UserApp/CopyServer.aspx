<%@ Page Language="C#" Inherits="UserApp_CopyServer" %>
<html>
<head><title>复制分区</title></head>
<body>
<form id="Form1" runat="server">
游戏类型：<asp:Literal ID="liGameType" runat="server" /><br />
分区名称：<asp:TextBox ID="txtGameName" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtGameName" EnableClientScript="false" ErrorMessage="*" /><br />
地址：<asp:TextBox ID="txtHost" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtHost" EnableClientScript="false" ErrorMessage="*" /><asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtHost" EnableClientScript="false" ValidationExpression="[\w\.\-]+" ErrorMessage="*" /><br />
<div id="port" runat="server">端口：<asp:TextBox ID="txtPort" runat="server" /><asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPort" EnableClientScript="false" ValidationExpression="\d+" ErrorMessage="*" /></div>
<div id="path" runat="server"><span id="lblPath" runat="server">安装路径：</span><asp:TextBox ID="txtPath" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtPath" EnableClientScript="false" ErrorMessage="*" /></div>
模板：<asp:DropDownList ID="dpdTemplate" runat="server" /><br />
分组：<asp:Repeater ID="repGroup" runat="server"><ItemTemplate><input type="checkbox" name="servergroups" value="<%# Eval("id") %>" /><%# Eval("groupName") %> </ItemTemplate></asp:Repeater><br />
<div id="pupdate" runat="server">更新客户端：<asp:RadioButtonList ID="rbtnUpdate" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></div>
<asp:LinkButton ID="lbtnSubmit" runat="server" OnClick="lbtnSubmit_Click">提交</asp:LinkButton>
</form>
</body>
</html>
