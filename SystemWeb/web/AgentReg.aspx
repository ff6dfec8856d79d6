<%@ Page Language="C#" Inherits="AgentReg" %>
<html>
<head><title>代理注册</title></head>
<body>
<form id="form1" runat="server">
用户名：<input type="text" id="txtAgentName" runat="server" /><br />
密码：<input type="password" id="txtPass" runat="server" /><br />
确认密码：<input type="password" id="txtConfirmPass" /><br />
姓名：<input type="text" id="txtName" runat="server" /><br />
QQ：<input type="text" id="txtQQ" runat="server" /><br />
邮箱：<input type="text" id="txtEmail" runat="server" /><br />
电话：<input type="text" id="txtTel" runat="server" /><br />
开户银行：<select id="dropBankType" runat="server"><option value="工商银行">工商银行</option><option value="建设银行">建设银行</option><option value="农业银行">农业银行</option><option value="中国银行">中国银行</option><option value="招商银行">招商银行</option></select><br />
银行户名：<input type="text" id="txtBankUser" runat="server" /><br />
银行卡号：<input type="text" id="txtBankCard" runat="server" /><br />
开户行地址：<input type="text" id="txtBankAddress" runat="server" /><br />
<input type="submit" id="Submit" runat="server" value="注册" onserverclick="submit_ServerClick"
 onclick="if(document.getElementById('txtPass').value!=document.getElementById('txtConfirmPass').value){alert('两次输入的密码不一致！');return false;}" />
</form>
</body>
</html>
