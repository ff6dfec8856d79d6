<%@ Page Language="C#" Inherits="UserApp_AddServerConfigInfoPage" %>
<html>
<head><title>添加充值模板</title></head>
<body>
<form method="post" action="addServerConfigInfo.aspx">
<input type="hidden" name="gametype" value="<%= gt %>" />
<input type="hidden" name="cztype" value="1" />
模板名称：<input name="configname" value="" /><br />
游戏币类型：<select name="moneytype"><option value="0">元宝</option><option value="1">金币</option></select>
游戏币名称：<input name="moneyname" value="" /><br />
NPC名称：<input name="npcname" value="" /><br />
NPC坐标：地图<input name="mapcode" /> X<input name="x" /> Y<input name="y" /> <br />
充值比例：<input name="scale" value="1" /><br />
附加币：<input type="checkbox" name="fujiabox" value="1" /> 名称<select name="fujianame"><% for (int i = 0; i < 4; i++) { %><option value="<%= i %>"><%= new GetGame().getFjName(i) %></option><% } %></select> 脚本<input name="fjcom" /> 比例<input name="fujiascale" /><br />
积分：<input type="checkbox" name="jifenbox" value="1" /> 比例<input name="jifenscale" /> <input name="val1" value="消费积分" /><input name="valpath1" value="..\QuestDiary\充值积分\消费积分Save.txt" /> <input name="val2" value="元宝消费" /><input name="valpath2" value="..\QuestDiary\充值积分\元宝消费Save.txt" /><br />
装备赠送：<input type="checkbox" name="zbeibox" value="1" /> 金额<input name="zbmoney" /> 命令<input name="givecommand" /> 名称<input name="zbeiname" /><br />
金币赠送：<input type="checkbox" name="jinbibox" value="1" /> 金额<input name="jinbimoney" /> 数量<input name="jinbigive" /><br />
提取数量：<input name="tipcount" value="0" /><br />
赠送方式：<select name="gifttype" onchange="loadGift(this.value)"><option value="1">通用比例</option><option value="0">按金额</option></select>
<div id="gift"></div>
<input type="submit" value="保存" />
</form>
<script>function loadGift(t){var x=new XMLHttpRequest();x.open('GET','getGiftTypeTemplate.aspx?gifttype='+t+'&id=0',false);x.send();document.getElementById('gift').innerHTML=x.responseText;}loadGift(1);</script>
</body>
</html>
