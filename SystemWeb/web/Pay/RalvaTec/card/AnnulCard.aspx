<%@ Page Language="C#" %>
<html>
<head><title>充值卡提交</title></head>
<body>
<%
    // 将充值卡提交到接口商（非银行卡直连），显示受理结果
    com.ralvatec.cmbn.SZXResult r = com.ralvatec.cmbn.SZX.AnnulCard(Request["p2_Order"], Request["p3_Amt"], Request["p4_verifyAmt"], Request["p5_Pid"], Request["p6_Pcat"], Request["p7_Pdesc"], Request["p8_Url"], Request["pa_MP"], Request["pa7_cardAmt"], Request["pa8_cardNo"], Request["pa9_cardPwd"], Request["pd_FrpId"], Request["pr_NeedResponse"], Request["pz_userId"], Request["pz1_userRegTime"]);
%>
<p>游戏 <%= Server.HtmlEncode(Convert.ToString(Session["gameName"])) %> 帐号 <%= Server.HtmlEncode(Convert.ToString(Session["gameUserName"])) %></p>
<p>订单号 <%= Server.HtmlEncode(Request["p2_Order"]) %> 金额 <%= Server.HtmlEncode(Request["p3_Amt"]) %></p>
<p><%= string.IsNullOrEmpty(r.ErrMsg) && r.R1_Code == "1" ? "提交成功，正在充值" : "提交失败：" + Server.HtmlEncode(r.ErrMsg ?? r.Rq_ReturnMsg) %></p>
</body>
</html>
