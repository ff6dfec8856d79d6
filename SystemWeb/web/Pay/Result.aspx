<%@ Page Language="C#" %>
<% SystemModel.Pay.PayStateInfoModel ps = Session["PayState"] as SystemModel.Pay.PayStateInfoModel; %>
<html>
<head><title>充值结果</title></head>
<body>
<% if (ps == null) { %><p>无充值信息</p><% } else { %>
<p>订单号 <%= Server.HtmlEncode(Request.QueryString["OrderNo"]) %></p>
<p>游戏 <%= Server.HtmlEncode(ps.gameName) %> 帐号 <%= Server.HtmlEncode(ps.gameUserName) %> 金额 <%= ps.price %></p>
<p><%= ps.state == "1" ? "卡已提交，正在充值" : "提交失败：" + Server.HtmlEncode(ps.errmsg) %></p>
<% } %>
</body>
</html>
