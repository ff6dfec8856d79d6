<%@ Page Language="C#" Inherits="UserApp_modifySQLServerConfigInfoPage" %>
<html>
<head><title>SQL通用模板</title></head>
<body>
<form method="post" action="ModifySqlConfig.aspx">
<input type="hidden" name="mid" value="<%= model == null ? 0 : model.id %>" />
模板名称：<input name="configname" value="<%= model == null ? "" : model.templatename %>" /><br />
游戏币名称：<input name="moneyname" value="<%= model == null ? "" : model.CurrencyName %>" /><br />
充值比例：<input name="scale" value="<%= model == null ? 1 : model.ReProportion %>" /><br />
数据库类型：<select name="sqltype"><option value="1">SQL Server</option><option value="2"<%= model != null && model.databasetype == 2 ? " selected=\"selected\"" : "" %>>MySQL</option></select><br />
数据库名：<input name="dbname" value="<%= model == null ? "" : model.databasename %>" /><br />
端口：<input name="dbport" value="<%= model == null ? 1433 : model.databaseport %>" /><br />
用户名：<input name="dbuser" value="<%= model == null ? "" : model.dbuser %>" /><br />
密码：<input name="dbpwd" value="<%= model == null ? "" : model.dbpassword %>" /><br />
充值SQL：<textarea name="diysql"><%= model == null ? "" : Server.HtmlEncode(model.yselsql) %></textarea><br />
赠送方式：<select name="gifttype" onchange="loadGift(this.value)"><option value="1">通用比例</option><option value="0"<%= model != null && model.PresentationType == 0 ? " selected=\"selected\"" : "" %>>按金额</option></select>
<div id="gift"></div>
<input type="submit" value="保存" />
</form>
<script>function loadGift(t){var x=new XMLHttpRequest();x.open('GET','getGifTypeSQLTemplate.aspx?gifttype='+t+'&id=<%= model == null ? 0 : model.id %>',false);x.send();document.getElementById('gift').innerHTML=x.responseText;}loadGift(document.forms[0].gifttype.value);</script>
</body>
</html>
