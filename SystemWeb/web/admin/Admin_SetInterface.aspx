<%@ Page Language="C#" Inherits="admin_admin_SetInterface" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>接口设置</title></head>
<body>
<form id="myform" runat="server">
<fieldset><legend>网银</legend>
商户号：<asp:TextBox ID="txtBankUser" runat="server" /> 密钥：<asp:TextBox ID="txtBankKey" runat="server" />
<asp:HiddenField ID="hidBank" runat="server" />
<asp:Button ID="btnSetBank" runat="server" Text="保存" OnClick="btnSetBank_Click" />
</fieldset>
<fieldset><legend>支付宝</legend>
账号：<asp:TextBox ID="txtAlipayEmail" runat="server" /><br />
商户号：<asp:TextBox ID="txtAlipayUser" runat="server" /> 密钥：<asp:TextBox ID="txtAlipayKey" runat="server" />
<asp:HiddenField ID="hidAlipay" runat="server" />
<asp:Button ID="btnSetAlipay" runat="server" Text="保存" OnClick="btnSetAlipay_Click" />
</fieldset>
<fieldset><legend>财付通</legend>
商户号：<asp:TextBox ID="txtTenpayUser" runat="server" /> 密钥：<asp:TextBox ID="txtTenpayKey" runat="server" />
<asp:HiddenField ID="hidTenpay" runat="server" />
<asp:Button ID="btnSetTenpay" runat="server" Text="保存" OnClick="btnSetTenpay_Click" />
</fieldset>
<fieldset><legend>RalvaTec</legend>
商户号：<asp:TextBox ID="txtRalvatecUser" runat="server" /> 密钥：<asp:TextBox ID="txtRalvatecKey" runat="server" />
<asp:HiddenField ID="hidRalvatec" runat="server" />
<asp:Button ID="btnSetRalvatec" runat="server" Text="保存" OnClick="btnSetRalvatec_Click" />
</fieldset>
<fieldset><legend>一网一起算</legend>
商户号：<asp:TextBox ID="txtYwyqsUser" runat="server" /> 密钥：<asp:TextBox ID="txtYwyqsKey" runat="server" />
<asp:HiddenField ID="hidYwyqs" runat="server" />
<asp:Button ID="btnSetYwyqs" runat="server" Text="保存" OnClick="btnSetYwyqs_Click" />
</fieldset>
<fieldset><legend>五一</legend>
商户号：<asp:TextBox ID="txtWuyiUser" runat="server" /> 密钥：<asp:TextBox ID="txtWuyiKey" runat="server" />
<asp:HiddenField ID="hidWuyi" runat="server" />
<asp:Button ID="btnSetWuyi" runat="server" Text="保存" OnClick="btnSetWuyi_Click" />
</fieldset>
<fieldset><legend>XjPay</legend>
商户号：<asp:TextBox ID="txtXjPayUser" runat="server" /> 密钥：<asp:TextBox ID="txtXjPayKey" runat="server" />
<asp:HiddenField ID="hidXjPay" runat="server" />
<asp:Button ID="btnSetXjPay" runat="server" Text="保存" OnClick="btnSetXjpay_Click" />
</fieldset>
<fieldset><legend>XjPay点卡</legend>
商户号：<asp:TextBox ID="txtXjPayCardUser" runat="server" /> 密钥：<asp:TextBox ID="txtXjPayCardKey" runat="server" />
<asp:HiddenField ID="hidXjPayCard" runat="server" />
<asp:Button ID="btnSetXjPayCard" runat="server" Text="保存" OnClick="btnSetXjpayCard_Click" />
</fieldset>
<fieldset><legend>易卡</legend>
商户号：<asp:TextBox ID="txtYkUser" runat="server" /> 密钥：<asp:TextBox ID="txtYkKey" runat="server" />
<asp:HiddenField ID="HidYk" runat="server" />
<asp:Button ID="btnSetYk" runat="server" Text="保存" OnClick="btnSetYk_Click" />
</fieldset>
<fieldset><legend>IPS</legend>
商户号：<asp:TextBox ID="txtIpsUser" runat="server" /> 密钥：<asp:TextBox ID="txtIpsKey" runat="server" />
<asp:HiddenField ID="HidIps" runat="server" />
<asp:Button ID="btnSetIps" runat="server" Text="保存" OnClick="btnSetIps_Click" />
</fieldset>
<fieldset><legend>快钱</legend>
商户号：<asp:TextBox ID="txtKbUser" runat="server" /> 密钥：<asp:TextBox ID="txtKbKey" runat="server" />
<asp:HiddenField ID="HidKb" runat="server" />
<asp:Button ID="btnSetKb" runat="server" Text="保存" OnClick="btnSetKb_Click" />
</fieldset>
<fieldset><legend>Kl</legend>
商户号：<asp:TextBox ID="txtKlUser" runat="server" /> 密钥：<asp:TextBox ID="txtKlKey" runat="server" />
<asp:HiddenField ID="HidKl" runat="server" />
<asp:Button ID="btnSetKl" runat="server" Text="保存" OnClick="btnSetKl_Click" />
</fieldset>
<fieldset><legend>Ql</legend>
商户号：<asp:TextBox ID="txtQlUser" runat="server" /> 密钥：<asp:TextBox ID="txtQlKey" runat="server" />
<asp:HiddenField ID="HidQl" runat="server" />
<asp:Button ID="btnSetQl" runat="server" Text="保存" OnClick="btnSetQl_Click" />
</fieldset>
</form>
</body>
</html>
