<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="payment_template_4_center" %>
<html>
<head><title><%= gamename %></title>
<script type="text/javascript">
function pick(id) {
  document.getElementById('paylisttype').value = id;
  var x = new XMLHttpRequest();
  x.open('GET', 'm_list.ajax.aspx?val=' + id, false);
  x.send(null);
  document.getElementById('mlist').innerHTML = x.responseText;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><%= gamename %></p>
<asp:Repeater ID="Repeater1" runat="server">
<ItemTemplate><div><label><input type="radio" name="channel" onclick="pick('<%# Eval("id") %>')" /><%# Eval("pname") %></label> 1元=<%# Eval("RechargeProportion") %><%= Currency %><ul><%# Eval("persent") %></ul></div></ItemTemplate>
</asp:Repeater>
<asp:HiddenField ID="paylisttype" runat="server" />
<p>帐号 <asp:TextBox ID="passport" runat="server" /> 确认帐号 <asp:TextBox ID="sureport" runat="server" /> QQ <asp:TextBox ID="qq" runat="server" /></p>
<h3>网银</h3><ul><%= indexpay %></ul>
<asp:RadioButtonList ID="banktype" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="a">工商银行</asp:ListItem><asp:ListItem Value="b">招商银行</asp:ListItem>
<asp:ListItem Value="c">农业银行</asp:ListItem><asp:ListItem Value="d">建设银行</asp:ListItem>
</asp:RadioButtonList>
<p>金额 <asp:TextBox ID="czmoney" runat="server" /> <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="网银充值" OnClick="ImageButton1_Click" /></p>
<h3>支付宝/财付通</h3>
<p>金额 <asp:TextBox ID="tczmoney" runat="server" /> <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="确认充值" OnClick="ImageButton2_Click" /></p>
<h3>充值卡</h3>
<p>张数 <asp:DropDownList ID="dpdcardnum" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem></asp:DropDownList></p>
<p>卡号 <asp:TextBox ID="cardnumber" runat="server" /> 密码 <asp:TextBox ID="txtcardpass" runat="server" /> 面额 <select id="mlist" runat="server"></select></p>
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="充值卡充值" OnClick="ImageButton3_Click" />
</form>
</body>
</html>
