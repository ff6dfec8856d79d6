<%@ Page Language="C#" Inherits="UserApp_modifyServerConfigInfoPage" %>
<html>
<head><title>修改充值模板</title></head>
<body>
<form method="post" action="addServerConfigInfo.aspx">
<input type="hidden" name="gametype" value="<%= model == null ? 1 : model.gametype %>" />
<input type="hidden" name="cztype" value="2" />
<input type="hidden" name="mid" value="<%= model == null ? 0 : model.ID %>" />
模板名称：<input name="configname" value="<%= model == null ? "" : model.TemplateName %>" /><br />
游戏币类型：<select name="moneytype"><option value="0">元宝</option><option value="1">金币</option></select>
游戏币名称：<input name="moneyname" value="<%= model == null ? "" : model.CurrencyName %>" /><br />
NPC名称：<input name="npcname" value="<%= model == null ? "" : model.NPCName %>" /><br />
NPC坐标：地图<input name="mapcode" /> X<input name="x" /> Y<input name="y" /> （当前：<%= model == null ? "" : model.NPCCoordinate %>）<br />
充值比例：<input name="scale" value="<%= model == null ? 1 : model.RechargeProportion %>" /><br />
附加币：<input type="checkbox" name="fujiabox" value="1" /> 名称<input name="fujianame" /> 脚本<input name="fjcom" /> 比例<input name="fujiascale" /><br />
积分：<input type="checkbox" name="jifenbox" value="1" /> 比例<input name="jifenscale" /> <input name="val1" /><input name="valpath1" /> <input name="val2" /><input name="valpath2" /><br />
装备赠送：<input type="checkbox" name="zbeibox" value="1" /> 金额<input name="zbmoney" /> 命令<input name="givecommand" /> 名称<input name="zbeiname" /><br />
金币赠送：<input type="checkbox" name="jinbibox" value="1" /> 金额<input name="jinbimoney" /> 数量<input name="jinbigive" /><br />
提取数量：<input name="tipcount" value="<%= model == null ? 0 : model.tiqunum %>" /><br />
赠送方式：<select name="gifttype" onchange="loadGift(this.value)"><option value="1">通用比例</option><option value="0">按金额</option></select>
<div id="gift"></div>
<input type="submit" value="保存" />
</form>
<script>function loadGift(t){var x=new XMLHttpRequest();x.open('GET','getGiftTypeTemplate.aspx?gifttype='+t+'&id=<%= model == null ? 0 : model.ID %>',false);x.send();document.getElementById('gift').innerHTML=x.responseText;}loadGift(1);</script>
</body>
</html>
