<%@ Page Language="C#" Inherits="UserApp_modifyServerConfigInfoPage" %>
<script runat="server">
    string H(object v) { return Server.HtmlEncode(Convert.ToString(v)); }
    string On(bool v, string attr) { return v ? " " + attr + "=\"" + attr + "\"" : ""; }
</script>
<% SystemModel.Template.TemplateModel t = model ?? new SystemModel.Template.TemplateModel(); %>
<html>
<head><title>修改充值模板</title></head>
<body>
<form method="post" action="addServerConfigInfo.aspx">
<input type="hidden" name="gametype" value="<%= model == null ? 1 : t.gametype %>" />
<input type="hidden" name="cztype" value="<%= model == null ? 1 : 2 %>" />
<input type="hidden" name="mid" value="<%= t.ID %>" />
模板名称：<input name="configname" value="<%= H(t.TemplateName) %>" /><br />
游戏币类型：<select name="moneytype"><option value="0">元宝</option><option value="1"<%= On(t.CurrencyType == 1, "selected") %>>金币</option></select>
游戏币名称：<input name="moneyname" value="<%= H(t.CurrencyName) %>" /><br />
NPC名称：<input name="npcname" value="<%= H(t.NPCName) %>" /><br />
<% foreach (string c in ((t.NPCCoordinate ?? "") + "|::").Split('|')) { string[] p = c.Split(':', ','); if (p.Length < 3) continue; %>
NPC坐标：地图<input name="mapcode" value="<%= H(p[0]) %>" /> X<input name="x" value="<%= H(p[1]) %>" /> Y<input name="y" value="<%= H(p[2]) %>" /><br />
<% } %>
充值比例：<input name="scale" value="<%= model == null ? 1 : t.RechargeProportion %>" /><br />
附加币：<input type="checkbox" name="fujiabox" value="1"<%= On(t.IsPresentation == 1, "checked") %> /> 名称<select name="fujianame"><% for (int i = 0; i < 4; i++) { %><option value="<%= i %>"<%= On(t.ShowName == i, "selected") %>><%= new GetGame().getFjName(i) %></option><% } %></select> 脚本<input name="fjcom" value="<%= H(t.ScriptName) %>" /> 比例<input name="fujiascale" value="<%= t.ReProportion %>" /><br />
积分：<input type="checkbox" name="jifenbox" value="1"<%= On(t.IsIntegration == 1, "checked") %> /> 比例<input name="jifenscale" value="<%= t.InProportion %>" /> <input name="val1" value="<%= H(t.name1) %>" /><input name="valpath1" value="<%= H(t.address1) %>" /> <input name="val2" value="<%= H(t.name2) %>" /><input name="valpath2" value="<%= H(t.address2) %>" /><br />
装备赠送：<input type="checkbox" name="zbeibox" value="1"<%= On(t.IsIncentivegift == 1, "checked") %> /><br />
<% foreach (string g in ((t.Incentivegift ?? "") + "|,,").Split('|')) { string[] p = g.Split(','); if (p.Length < 3) continue; %>
金额<input name="zbmoney" value="<%= H(p[0]) %>" /> 命令<input name="givecommand" value="<%= H(p[1]) %>" /> 名称<input name="zbeiname" value="<%= H(p[2]) %>" /><br />
<% } %>
金币赠送：<input type="checkbox" name="jinbibox" value="1"<%= On(t.IsRechargeMoneyGift == 1, "checked") %> /><br />
<% foreach (string g in ((t.RechargeMoney ?? "") + "|,").Split('|')) { string[] p = g.Split(','); if (p.Length < 2) continue; %>
金额<input name="jinbimoney" value="<%= H(p[0]) %>" /> 数量<input name="jinbigive" value="<%= H(p[1]) %>" /><br />
<% } %>
提取数量：<input name="tipcount" value="<%= t.tiqunum %>" /><br />
赠送方式：<select name="gifttype" onchange="loadGift(this.value)"><option value="1">通用比例</option><option value="0"<%= On(model != null && t.PresentationType == 0, "selected") %>>按金额</option></select>
<div id="gift"></div>
<input type="submit" value="保存" />
</form>
<script>function loadGift(t){var x=new XMLHttpRequest();x.open('GET','getGiftTypeTemplate.aspx?gifttype='+t+'&id=<%= t.ID %>',false);x.send();document.getElementById('gift').innerHTML=x.responseText;}loadGift(document.forms[0].gifttype.value);</script>
</body>
</html>
