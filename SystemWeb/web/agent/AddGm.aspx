<%@ Page Language="C#" Inherits="Agent_AddGm" %>
<html>
<head><title>添加商户</title></head>
<body>
<form id="form1" runat="server">
推广注册地址：<asp:TextBox ID="txtUrl" runat="server" ReadOnly="true" Width="400" /><br />
用户名：<asp:TextBox ID="txtUserName" runat="server" /><br />
密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /><br />
姓名：<asp:TextBox ID="txtName" runat="server" /><br />
身份证：<asp:TextBox ID="txtIDCard" runat="server" /><br />
性别：<asp:DropDownList ID="dropSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList><br />
QQ/MSN：<asp:TextBox ID="txtQQ" runat="server" /><br />
邮箱：<asp:TextBox ID="txtEmail" runat="server" /><br />
电话：<asp:TextBox ID="txtTel" runat="server" /><br />
邮编：<asp:TextBox ID="txtPostCode" runat="server" /><br />
地址：<asp:TextBox ID="txtAddress" runat="server" /><br />
网站名称：<asp:TextBox ID="txtSiteName" runat="server" /><br />
网站地址：<asp:TextBox ID="txtSiteUrl" runat="server" /><br />
银行户名：<asp:TextBox ID="txtBankUser" runat="server" /><br />
开户银行：<asp:DropDownList ID="dropBankType" runat="server"><asp:ListItem>工商银行</asp:ListItem><asp:ListItem>建设银行</asp:ListItem><asp:ListItem>农业银行</asp:ListItem><asp:ListItem>中国银行</asp:ListItem><asp:ListItem>招商银行</asp:ListItem></asp:DropDownList><br />
银行卡号：<asp:TextBox ID="txtBankCard" runat="server" /><br />
开户行地址：<asp:TextBox ID="txtBankAddress" runat="server" /><br />
<asp:Button ID="btn_Reg" runat="server" Text="添加" OnClick="btn_Reg_Click" />
</form>
</body>
</html>
