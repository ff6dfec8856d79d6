using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using Tests.Support;
using Xunit;

// Issue 6: the merchant's server groups, servers, recharge templates and SQL-game templates (~/UserApp/).
public class MerchantGamesTests
{
    static Merchant SignedIn()
    {
        Merchant m = Merchant.Create();
        for (int i = 0; i < 3 && !m.Site.Url.AbsolutePath.EndsWith("/UserApp/Default.aspx"); i++) m.Login();
        return m;
    }

    static int Group(Merchant m, string name)
    {
        return (int)PayShop.Insert("insert into `groups` (userID, groupName) values (@p0, @p1)", m.Id, name);
    }

    static int Template(Merchant m, string name, string wyzf = "10")
    {
        return (int)PayShop.Insert("insert into Template (UserId, TemplateName, gametype, GameName, CurrencyName, NPCName, NPCCoordinate, RechargeProportion, PresentationType, wyzf, zfb, addtime)"
            + " values (@p0, @p1, 1, '', '元宝', 'npc', '3:330,330', 10, 1, @p2, '5', '2020-01-01')", m.Id, name, wyzf);
    }

    static int Game(Merchant m, string name, string groupid, int templateId, int gameType = 1)
    {
        return (int)PayShop.Insert("insert into games (gameName, gameType, version, groupid, userID, sort, host, port, gameKEY, Currency, yuanbao, gamePath, createDate, TempletID)"
            + " values (@p0, @p1, 0, @p2, @p3, 0, '127.0.0.1', 7000, '', '', 0, 'D:\\mir', now(), @p4)", name, gameType, groupid, m.Id, templateId);
    }

    static object Scalar(string sql, params object[] args)
    {
        DataTable t = PayShop.Query(sql, args);
        return t.Rows.Count == 0 ? null : t.Rows[0][0];
    }

    // the name of the control in the grid row that shows the given cell text
    static string RowControl(string html, string cellText, string control)
    {
        foreach (Match row in Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline))
        {
            if (row.Value.Contains(">" + cellText + "<"))
            {
                Match c = Regex.Match(row.Value, "name=\"([^\"]*\\$" + control + ")\"");
                if (c.Success) return c.Groups[1].Value;
            }
        }
        throw new Exception(control + " for " + cellText + " not found");
    }

    [Fact]
    public void GroupIsAddedEditedAndDeleted()
    {
        Merchant m = SignedIn();
        string name = Merchant.Unique("g");
        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=add");
        m.Site.PostBack("referBtn", "groupname", " ");
        Assert.Equal("分组名称不能为空！", SiteClient.Alert(m.Site.Html));
        m.Site.PostBack("referBtn", "groupname", name, "qq", "10001", "telphone", "123", "displaytype", "2", "displaytel", "1");
        Assert.Equal("操作成功！", SiteClient.Alert(m.Site.Html));
        object id = Scalar("select id from `groups` where userID=@p0 and groupName=@p1", m.Id, name);
        Assert.NotNull(id);

        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=add");
        m.Site.PostBack("referBtn", "groupname", name);
        Assert.Equal("分组名称已存在！", SiteClient.Alert(m.Site.Html));

        string edit = m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=edit&groupid=" + id);
        Assert.Contains("value=\"" + name + "\"", edit);
        Assert.Equal("2", m.Site.Form()["displaytype"]);
        Assert.Equal("1", m.Site.Form()["displaytel"]);
        m.Site.PostBack("referBtn", "groupname", name + "x", "displaytel", "0");
        Assert.Equal("操作成功！", SiteClient.Alert(m.Site.Html));
        DataRow g = PayShop.Query("select * from `groups` where id=@p0", id).Rows[0];
        Assert.Equal(name + "x", g["groupName"]);
        Assert.Equal(0, Convert.ToInt32(g["displaytel"]));

        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=delete&groupid=" + id);
        Assert.Equal("删除成功！", SiteClient.Alert(m.Site.Html));
        Assert.Null(Scalar("select id from `groups` where id=@p0", id));
    }

    [Fact]
    public void GroupWithServersIsKeptAndItsIdIsMatchedAsAListItem()
    {
        Merchant m = SignedIn();
        int a = Group(m, Merchant.Unique("g")), b = Group(m, Merchant.Unique("g"));
        int t = Template(m, Merchant.Unique("t"));
        Game(m, Merchant.Unique("s"), "," + b + ",", t);
        // a server of group "9<a>" holds a's id as a substring only
        Game(m, Merchant.Unique("s"), ",9" + a + ",", t);
        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=delete&groupid=" + b);
        Assert.Equal("请先删除分组内游戏！", SiteClient.Alert(m.Site.Html));
        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=delete&groupid=" + a);
        Assert.Equal("删除成功！", SiteClient.Alert(m.Site.Html));
    }

    [Fact]
    public void GroupsAreListedWithPayLinksThatOpenTheGroupsServers()
    {
        Merchant m = SignedIn();
        string gname = Merchant.Unique("g"), sname = Merchant.Unique("s");
        int g = Group(m, gname);
        Game(m, sname, "," + g + ",", Template(m, Merchant.Unique("t")));
        object old = Scalar("select value from SysConfig where id=11");
        PayShop.Insert("update SysConfig set value='127.0.0.1:8080' where id=11");
        string list;
        try
        {
            list = m.Site.Get("/UserApp/serverGroups.aspx");
        }
        finally
        {
            PayShop.Insert("update SysConfig set value=@p0 where id=11", old);
        }
        Assert.Contains(gname, list);
        Assert.Contains("GameList.aspx?gid=" + g, list);
        Match link = Regex.Match(list, "title=\"(http://127\\.0\\.0\\.1:8080/payment/template_4/group\\.aspx\\?gid=[^\"]+)\"");
        Assert.True(link.Success, list);
        string group = m.Site.Get(link.Groups[1].Value.Replace("+", "%2B"));
        Assert.Contains(sname, group);
    }

    [Fact]
    public void ServersAreListedByGroupSortedAndDeletedSeveralAtOnce()
    {
        Merchant m = SignedIn();
        int a = Group(m, Merchant.Unique("g")), b = Group(m, Merchant.Unique("g"));
        int t = Template(m, Merchant.Unique("t"));
        string s1 = Merchant.Unique("s"), s2 = Merchant.Unique("s"), s3 = Merchant.Unique("s");
        int g1 = Game(m, s1, "," + a + ",", t), g2 = Game(m, s2, "," + a + "," + b + ",", t), g3 = Game(m, s3, "," + b + ",", t);

        string all = m.Site.Get("/UserApp/servers.aspx");
        Assert.Contains(s1, all);
        Assert.Contains(s3, all);
        string byGroup = m.Site.PostBack("referButton", "dpdGameGroup", a.ToString());
        Assert.Contains(s1, byGroup);
        Assert.Contains(s2, byGroup);
        Assert.DoesNotContain(s3, byGroup);

        m.Site.PostBack("saveIndex", "sort_" + g1, "5");
        Assert.Equal("保存分区排序成功", SiteClient.Alert(m.Site.Html));
        Assert.Equal(5, Convert.ToInt32(Scalar("select sort from games where id=@p0", g1)));

        m.Site.Get("/UserApp/servers.aspx");
        m.Site.PostBack("deleteServers", "serverid", g1 + "," + g3);
        Assert.Equal("删除分区成功", SiteClient.Alert(m.Site.Html));
        Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from games where id in (@p0, @p1, @p2)", g1, g2, g3)));
    }

    [Fact]
    public void ServerIsCopiedUnderANewNameWithItsGroups()
    {
        Merchant m = SignedIn();
        int a = Group(m, Merchant.Unique("g")), b = Group(m, Merchant.Unique("g"));
        int t1 = Template(m, Merchant.Unique("t")), t2 = Template(m, Merchant.Unique("t"));
        string src = Merchant.Unique("s"), copy = Merchant.Unique("s");
        int id = Game(m, src, "," + a + ",", t1);

        string page = m.Site.Get("/UserApp/CopyServer.aspx?id=" + id);
        Assert.Contains("value=\"" + src + "\"", page);
        Assert.Contains("value=\"" + b + "\"", page);
        m.Site.DoPostBack("lbtnSubmit", "", "txtGameName", copy, "txtHost", "10.0.0.2", "txtPort", "7100", "txtPath", "E:\\mir2",
            "dpdTemplate", t2.ToString(), "servergroups", a + "," + b, "rbtnUpdate", "0");
        Assert.Equal("添加分区成功", SiteClient.Alert(m.Site.Html));
        DataRow r = PayShop.Query("select * from games where userID=@p0 and gameName=@p1", m.Id, copy).Rows[0];
        Assert.Equal("," + a + "," + b + ",", r["groupid"]);
        Assert.Equal("10.0.0.2", r["host"]);
        Assert.Equal(7100, Convert.ToInt32(r["port"]));
        Assert.Equal(t2, Convert.ToInt32(r["TempletID"]));

        m.Site.Get("/UserApp/CopyServer.aspx?id=" + id);
        m.Site.DoPostBack("lbtnSubmit", "", "txtGameName", copy, "rbtnUpdate", "0");
        Assert.Equal("分区名称已存在", SiteClient.Alert(m.Site.Html));
    }

    [Fact]
    public void GameListShowsServersByTypeAndGroupSavesSortAndEditGameDeletes()
    {
        Merchant m = SignedIn();
        Merchant other = Merchant.Create();
        int a = Group(m, Merchant.Unique("g"));
        int t = Template(m, Merchant.Unique("t"));
        string s1 = Merchant.Unique("s"), s2 = Merchant.Unique("s"), s3 = Merchant.Unique("s"), s4 = Merchant.Unique("s");
        int g1 = Game(m, s1, "," + a + ",", t);
        Game(m, s2, ",", t, 2);
        Game(other, s3, ",", t);
        Game(m, s4, ",9" + a + ",", t);

        string byType = m.Site.Get("/UserApp/GameList.aspx?type=1");
        Assert.Contains(s1, byType);
        Assert.DoesNotContain(s2, byType);
        Assert.DoesNotContain(s3, byType);
        string byGroup = m.Site.Get("/UserApp/GameList.aspx?gid=" + a);
        Assert.Contains(s1, byGroup);
        Assert.DoesNotContain(s4, byGroup);

        m.Site.PostBack("btnEdit", RowControl(byGroup, g1.ToString(), "txtSort"), "7");
        Assert.Equal(7, Convert.ToInt32(Scalar("select sort from games where id=@p0", g1)));

        m.Site.Get("/UserApp/EditGame.aspx?type=1&gameid=" + g1);
        Assert.Equal("删除成功！", SiteClient.Alert(m.Site.Html));
        Assert.Contains("GameList.aspx?type=1", m.Site.Html);
        Assert.Null(Scalar("select id from games where id=@p0", g1));
    }

    [Fact]
    public void ServerIsSharedWithTheTickedGroups()
    {
        Merchant m = SignedIn();
        int t = Template(m, Merchant.Unique("t"));
        int lone = Game(m, Merchant.Unique("s"), ",", t);
        Assert.Contains("当前没有分组！", m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + lone));

        int a = Group(m, Merchant.Unique("g")), b = Group(m, Merchant.Unique("g"));
        string gname = Merchant.Unique("s");
        int id = Game(m, gname, "," + a + ",", t);
        string page = m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + id);
        Assert.Contains(gname, page);
        m.Site.PostBack("btnShare", RowControl(page, b.ToString(), "CheckBox1"), "on");
        Assert.Equal("设置成功！", SiteClient.Alert(m.Site.Html));
        Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from shareGame where gameID=@p0 and groupID=@p1", id, b)));
        Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from shareGame where gameID=@p0 and groupID=@p1", id, a)));

        page = m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + id);
        string box = RowControl(page, b.ToString(), "CheckBox1");
        Assert.Matches("name=\"" + Regex.Escape(box) + "\"[^>]*checked", page);
        m.Site.Html = m.Site.Html.Replace("checked=\"checked\"", "");
        m.Site.PostBack("btnShare");
        Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from shareGame where gameID=@p0", id)));
    }
}
