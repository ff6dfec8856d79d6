<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<html>
<head><title>选择区服</title></head>
<body>
<%
    // 分区入口：gid 为 Encry 加密的分组号，列出该组的区服
    int groupId = 0;
    string gid = Request["gid"];
    if (!string.IsNullOrEmpty(gid))
    {
        try { int.TryParse(SystemComm.Encry.Decrypt(gid.Replace(' ', '+'), "YOUR_KEY"), out groupId); }
        catch { groupId = 0; }
    }
    if (groupId == 0)
    {
        Response.Write("<p>请选择充值区服！</p>");
    }
    else
    {
        SystemModel.Game.GameInfoModel gm = new SystemModel.Game.GameInfoModel();
        gm.groupid = groupId.ToString();
        foreach (DataRow dr in SystemBLL.Game.GameInfoDLL.GetGames(gm).Tables[0].Rows)
        {
            Response.Write("<p><a href=\"center.aspx?gameid=" + Server.UrlEncode(SystemComm.Encry.Encrypt(dr["id"].ToString(), "CHANGEME")) + "\">" + Server.HtmlEncode(dr["gameName"].ToString()) + "</a></p>");
        }
    }
%>
</body>
</html>
