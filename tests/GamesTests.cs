using System;
using System.Data;
using Tests.Support;
using Xunit;

// Issue 6: the merchant's server groups, servers and recharge templates (~/UserApp/).
public class GamesTests
{
    static DataTable Q(string sql, params object[] args)
    {
        return PayShop.Query(sql, args);
    }

    static Merchant SignedIn()
    {
        Merchant m = Merchant.Create();
        m.Login();
        Assert.EndsWith("/UserApp/Default.aspx", m.Site.Url.AbsolutePath);
        return m;
    }

    static long AddGroup(Merchant m, string name)
    {
        return PayShop.Insert("insert into groups (userID, groupName) values (@p0, @p1)", m.Id, name);
    }

    static long AddTemplate(Merchant m, string name)
    {
        return PayShop.Insert("insert into Template (UserId, TemplateName, gametype, CurrencyName, NPCName, NPCCoordinate, RechargeProportion, wyzf, addtime)"
            + " values (@p0, @p1, 1, '元宝', '充值使者', '3:330,330', 100, '10', now())", m.Id, name);
    }

    static long AddGame(Merchant m, string name, long templateId, string groupIds)
    {
        return PayShop.Insert("insert into games (gameName, gameType, groupid, userID, host, port, gamePath, TempletID, createDate)"
            + " values (@p0, 1, @p1, @p2, '127.0.0.1', 9999, 'D:\\\\mir', @p3, now())", name, groupIds, m.Id, templateId);
    }

    [Fact]
    public void GroupIsAddedEditedListedWithPayLinkAndDeleted()
    {
        Merchant m = SignedIn();
        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=add");
        m.Site.PostBack("referBtn", "groupname", "");
        Assert.Equal("分组名称不能为空！", SiteClient.Alert(m.Site.Html));
        m.Site.PostBack("referBtn", "groupname", "一区组", "qq", "12345");
        Assert.Equal("操作成功！", SiteClient.Alert(m.Site.Html));
        DataRow g = Q("select id, QQ from groups where userID=@p0 and groupName='一区组'", m.Id).Rows[0];
        Assert.Equal("12345", g["QQ"]);

        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=edit&groupid=" + g["id"]);
        Assert.Contains("value=\"一区组\"", m.Site.Html);
        m.Site.PostBack("referBtn", "groupname", "二区组");
        Assert.Equal("操作成功！", SiteClient.Alert(m.Site.Html));
        Assert.Contains("二区组", m.Site.Get("/UserApp/serverGroups.aspx"));

        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=delete&groupid=" + g["id"]);
        Assert.Equal("删除成功！", SiteClient.Alert(m.Site.Html));
        Assert.Equal(0, Q("select id from groups where id=@p0", g["id"]).Rows.Count);
    }

    [Fact]
    public void ServersAreListedByGroupAndDeletedTogether()
    {
        Merchant m = SignedIn();
        long t = AddTemplate(m, "模板A");
        long g1 = AddGroup(m, "g1"), g2 = AddGroup(m, "g2");
        long a = AddGame(m, "一区", t, "," + g1 + ","), b = AddGame(m, "二区", t, "," + g2 + ",");
        string html = m.Site.Get("/UserApp/servers.aspx");
        Assert.Contains("一区", html);
        Assert.Contains("模板A", html);
        m.Site.PostBack("referButton", "dpdGameGroup", g2.ToString());
        Assert.Contains("二区", m.Site.Html);
        Assert.DoesNotContain("一区", m.Site.Html);
        m.Site.Get("/UserApp/servers.aspx");
        m.Site.PostBack("deleteServers", "serverid", a + "," + b);
        Assert.Equal("删除分区成功", SiteClient.Alert(m.Site.Html));
        Assert.Equal(0, Q("select id from games where userID=@p0", m.Id).Rows.Count);
    }

    [Fact]
    public void ServerIsCopiedUnderNewNameAndGroups()
    {
        Merchant m = SignedIn();
        long t = AddTemplate(m, "模板B");
        long g = AddGroup(m, "g");
        long src = AddGame(m, "源区", t, ",0,");
        m.Site.Get("/UserApp/CopyServer.aspx?id=" + src);
        Assert.Contains("value=\"源区\"", m.Site.Html);
        m.Site.DoPostBack("lbtnSubmit", "", "txtGameName", "新区", "txtHost", "10.0.0.2", "txtPort", "7000", "servergroups", g.ToString());
        DataRow r = Q("select host, port, groupid, TempletID from games where userID=@p0 and gameName='新区'", m.Id).Rows[0];
        Assert.Equal("10.0.0.2", r["host"]);
        Assert.Equal(7000, Convert.ToInt32(r["port"]));
        Assert.Equal("," + g + ",", r["groupid"]);
        Assert.Equal(t, Convert.ToInt64(r["TempletID"]));
    }

    [Fact]
    public void GameListShowsServersByTypeAndEditGameDeletesOne()
    {
        Merchant m = SignedIn();
        long t = AddTemplate(m, "模板C");
        long id = AddGame(m, "列表区", t, ",0,");
        Assert.Contains("列表区", m.Site.Get("/UserApp/GameList.aspx?type=1"));
        m.Site.PostBack("btnEdit", "MGrid$ctl02$txtSort", "9");
        Assert.Equal(9, Convert.ToInt32(Q("select sort from games where id=@p0", id).Rows[0][0]));
        m.Site.Get("/UserApp/EditGame.aspx?type=1&gameid=" + id);
        Assert.Equal("删除成功！", SiteClient.Alert(m.Site.Html));
        Assert.Equal(0, Q("select id from games where id=@p0", id).Rows.Count);
    }

    [Fact]
    public void ServerIsSharedWithTheTickedGroup()
    {
        Merchant m = SignedIn();
        long g = AddGroup(m, "共享组");
        long id = AddGame(m, "共享区", AddTemplate(m, "模板D"), ",0,");
        m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + id);
        Assert.Contains("共享区", m.Site.Html);
        m.Site.PostBack("btnShare", "MGrid$ctl02$CheckBox1", "on");
        Assert.Equal("设置成功！", SiteClient.Alert(m.Site.Html));
        Assert.Equal(1, Q("select id from shareGame where gameID=@p0 and groupID=@p1", id, g).Rows.Count);
    }

    [Fact]
    public void TemplateIsAddedListedAndEdited()
    {
        Merchant m = SignedIn();
        Assert.Contains("AddServerConfigInfoPage.aspx?t=1", m.Site.Get("/UserApp/ChooseConfigPage.aspx"));
        m.Site.Get("/UserApp/AddServerConfigInfoPage.aspx?t=1");
        m.Site.PostBack(null, "configname", "模板E", "moneyname", "元宝", "npcname", "使者", "mapcode", "3", "x", "330", "y", "331",
            "scale", "100", "tipcount", "0", "wyzf", "10");
        DataRow r = Q("select ID, NPCCoordinate, RechargeProportion, wyzf from Template where UserId=@p0", m.Id).Rows[0];
        Assert.Equal("3:330,331", r["NPCCoordinate"]);
        Assert.Equal(100, Convert.ToInt32(r["RechargeProportion"]));
        Assert.Contains("模板E", m.Site.Get("/UserApp/serverConfigInfoList.aspx"));

        Assert.Contains("name=\"wyzf\"", m.Site.Get("/UserApp/getGiftTypeTemplate.aspx?gifttype=1&id=" + r["ID"]));
        m.Site.Get("/UserApp/modifyServerConfigInfoPage.aspx?id=" + r["ID"]);
        Assert.Contains("value=\"模板E\"", m.Site.Html);
        m.Site.PostBack(null, "configname", "模板F", "moneyname", "元宝", "scale", "50", "tipcount", "0");
        Assert.Equal(50, Convert.ToInt32(Q("select RechargeProportion from Template where ID=@p0", r["ID"]).Rows[0][0]));
    }

    [Fact]
    public void SqlTemplateIsAddedAndEdited()
    {
        Merchant m = SignedIn();
        m.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx");
        m.Site.PostBack(null, "configname", "SQL模板", "moneyname", "点券", "scale", "10", "sqltype", "2", "dbname", "game",
            "dbport", "3306", "dbuser", "u", "dbpwd", "p", "diysql", "update account set point=point+{0}", "wyzf", "5");
        DataRow r = Q("select id, databaseport, yselsql from TemplateSql where userid=@p0", m.Id).Rows[0];
        Assert.Equal(3306, Convert.ToInt32(r["databaseport"]));
        Assert.Equal("update account set point=point+{0}", r["yselsql"]);
        Assert.Contains("name=\"wyzf\"", m.Site.Get("/UserApp/getGifTypeSQLTemplate.aspx?gifttype=1&id=" + r["id"]));
        m.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx?id=" + r["id"]);
        Assert.Contains("value=\"SQL模板\"", m.Site.Html);
        m.Site.PostBack(null, "configname", "SQL模板2", "moneyname", "点券", "scale", "20", "sqltype", "2", "dbname", "game", "dbport", "3307");
        Assert.Equal(3307, Convert.ToInt32(Q("select databaseport from TemplateSql where id=@p0", r["id"]).Rows[0][0]));
    }
}
