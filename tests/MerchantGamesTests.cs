/*
 * Drives the merchant pages under ~/UserApp/ for server groups, servers, recharge templates and
 * SQL-game templates through a signed-in Merchant's SiteClient. Each test checks the alert text
 * the page returns and the database rows it writes. Fixture rows go straight into the database
 * through the Group, Template and Game helpers, so each test only exercises the page under test.
 * Names come from Merchant.Unique so tests don't collide. PostBack submits the form held in the
 * client's current Html, which is why most postbacks follow a Get and some tests assign Html
 * directly. A server's groups are stored in games.groupid as a comma-wrapped list such as ",3,7,",
 * and several tests plant an id that contains another id as a substring.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Tests.Support;
using Xunit;

// Issue 6: the merchant's server groups, servers, recharge templates and SQL-game templates (~/UserApp/).
public class MerchantGamesTests
{
    /// <summary>
    /// Calls Login up to three times until the client lands on /UserApp/Default.aspx. If all three
    /// attempts fail it still returns the merchant, so the failure surfaces in a later assertion
    /// instead of here.
    /// </summary>
    static Merchant SignedIn()
    {
        Merchant m = Merchant.Create();
        for (int i = 0; i < 3 && !m.Site.Url.AbsolutePath.EndsWith("/UserApp/Default.aspx"); i++) m.Login();
        return m;
    }

    /// <summary>
    /// Inserts a group owned by the merchant and returns its auto-increment id, which
    /// PayShop.Insert takes from LastInsertedId.
    /// </summary>
    static int Group(Merchant m, string name)
    {
        return (int)PayShop.Insert("insert into `groups` (userID, groupName) values (@p0, @p1)", m.Id, name);
    }

    /// <summary>
    /// Inserts a type-1 recharge template with fixed NPC, currency and a ratio of 10. wyzf is text:
    /// either a flat value like "10" or a tier list like "0:50,5|1:100,8", which
    /// GiftTablesArePrefilledFromTheTemplate uses.
    /// </summary>
    static int Template(Merchant m, string name, string wyzf = "10")
    {
        return (int)PayShop.Insert("insert into Template (UserId, TemplateName, gametype, GameName, CurrencyName, NPCName, NPCCoordinate, RechargeProportion, PresentationType, wyzf, zfb, addtime)"
            + " values (@p0, @p1, 1, '', '元宝', 'npc', '3:330,330', 10, 1, @p2, '5', '2020-01-01')", m.Id, name, wyzf);
    }

    /// <summary>
    /// groupid must already be in the stored list form, e.g. ",3," or ",3,7,", and "," means no
    /// group. gameType 3 is paired with a TemplateSql id rather than a Template id, as
    /// ServersAreListedByGroupSortedAndDeletedSeveralAtOnce does.
    /// </summary>
    static int Game(Merchant m, string name, string groupid, int templateId, int gameType = 1)
    {
        return (int)PayShop.Insert("insert into games (gameName, gameType, version, groupid, userID, sort, host, port, gameKEY, Currency, yuanbao, gamePath, createDate, TempletID)"
            + " values (@p0, @p1, 0, @p2, @p3, 0, '127.0.0.1', 7000, '', '', 0, 'D:\\mir', now(), @p4)", name, gameType, groupid, m.Id, templateId);
    }

    /// <summary>
    /// Returns the first column of the first row, or null when the query returns no rows, so a test
    /// can assert a row is gone with Assert.Null.
    /// </summary>
    static object Scalar(string sql, params object[] args)
    {
        DataTable t = PayShop.Query(sql, args);
        return t.Rows.Count == 0 ? null : t.Rows[0][0];
    }

    // the name of the control in the grid row that shows the given cell text
    static string RowControl(string html, string cellText, string control)
    {
        // The lazy pattern takes each row up to its first </tr>. The first row holding the cell
        // text wins, and the full ASP.NET field name ending in "$" plus control is returned so a
        // postback can set that row's box. Throws when no row matches.
        foreach (Match row in Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline))
        {
            // Matching ">text<" rather than the bare text keeps a search for id 12 from hitting a
            // row that shows 112.
            if (row.Value.Contains(">" + cellText + "<"))
            {
                // Requiring "$" directly before control means CheckBox1 won't match a name that
                // merely ends in something like xCheckBox1.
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
        // A single space must be treated as an empty name.
        m.Site.PostBack("referBtn", "groupname", " ");
        Assert.Equal("分组名称不能为空！", SiteClient.Alert(m.Site.Html));
        // displaytype and displaytel are set here so the edit form can later be checked for
        // reading them back.
        m.Site.PostBack("referBtn", "groupname", name, "qq", "10001", "telphone", "123", "displaytype", "2", "displaytel", "1");
        Assert.Equal("操作成功！", SiteClient.Alert(m.Site.Html));
        object id = Scalar("select id from `groups` where userID=@p0 and groupName=@p1", m.Id, name);
        Assert.NotNull(id);

        // A second add with the same name for the same merchant must be refused.
        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=add");
        m.Site.PostBack("referBtn", "groupname", name);
        Assert.Equal("分组名称已存在！", SiteClient.Alert(m.Site.Html));

        // The edit form must prefill the name and both choice fields. The postback then changes
        // only the name and displaytel, and the row is reread to confirm both changes.
        string edit = m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=edit&groupid=" + id);
        Assert.Contains("value=\"" + name + "\"", edit);
        Assert.Equal("2", m.Site.Form()["displaytype"]);
        Assert.Equal("1", m.Site.Form()["displaytel"]);
        m.Site.PostBack("referBtn", "groupname", name + "x", "displaytel", "0");
        Assert.Equal("操作成功！", SiteClient.Alert(m.Site.Html));
        DataRow g = PayShop.Query("select * from `groups` where id=@p0", id).Rows[0];
        Assert.Equal(name + "x", g["groupName"]);
        Assert.Equal(0, Convert.ToInt32(g["displaytel"]));

        // Delete is a plain GET carrying the group id.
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
        // b gets a server, so deleting b must be refused.
        Game(m, Merchant.Unique("s"), "," + b + ",", t);
        // a server of group "9<a>" holds a's id as a substring only
        Game(m, Merchant.Unique("s"), ",9" + a + ",", t);
        m.Site.Get("/UserApp/ModifyServerGroupPage.aspx?type=delete&groupid=" + b);
        Assert.Equal("请先删除分组内游戏！", SiteClient.Alert(m.Site.Html));
        // a's only server lists ",9a," (for a = 5 that is ",95,"), so a substring search would
        // find a and refuse. The delete succeeding shows the page matches whole list items.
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
        SiteClient admin = new SiteClient();   // the administrator's 分流地址 (系统设置), as the README example sets it
        admin.LoginAdmin();
        admin.Get("/admin/admin_sysconfig.aspx");
        // The current 分流地址 is kept so the finally block can restore it, because the setting is
        // site-wide and would otherwise affect other tests.
        string old = admin.Form()["fenliu"], list;
        admin.PostBack("dosubmit", "fenliu", "127.0.0.1:8080");
        try
        {
            // With the setting at that host, the pay link on serverGroups.aspx must point there,
            // which the regex below checks.
            list = m.Site.Get("/UserApp/serverGroups.aspx");
        }
        finally
        {
            // The config page is fetched again so PostBack has the form to submit rather than the
            // alert page left by the earlier post.
            admin.Get("/admin/admin_sysconfig.aspx");
            admin.PostBack("dosubmit", "fenliu", old);
        }
        Assert.Contains(gname, list);
        Assert.Contains("GameList.aspx?gid=" + g, list);
        // The pay link sits in a title attribute, and its gid is an encoded value.
        Match link = Regex.Match(list, "title=\"(http://127\\.0\\.0\\.1:8080/payment/template_4/group\\.aspx\\?gid=[^\"]+)\"");
        Assert.True(link.Success, list);
        // A literal "+" in the query string would be read as a space when the server decodes it,
        // so it is sent as %2B.
        string group = m.Site.Get(link.Groups[1].Value.Replace("+", "%2B"));
        Assert.Contains(sname, group);
    }

    [Fact]
    public void ServersAreListedByGroupSortedAndDeletedSeveralAtOnce()
    {
        Merchant m = SignedIn();
        int a = Group(m, Merchant.Unique("g")), b = Group(m, Merchant.Unique("g"));
        string tn = Merchant.Unique("t");
        int t = Template(m, tn);
        string s1 = Merchant.Unique("s"), s2 = Merchant.Unique("s"), s3 = Merchant.Unique("s");
        // g1 is only in a, g2 is in both a and b, and g3 is only in b. Filtering by a must
        // therefore show s1 and s2 but not s3.
        int g1 = Game(m, s1, "," + a + ",", t), g2 = Game(m, s2, "," + a + "," + b + ",", t), g3 = Game(m, s3, "," + b + ",", t);

        string all = m.Site.Get("/UserApp/servers.aspx");
        Assert.Contains(s1, all);
        Assert.Contains(s3, all);
        Assert.Contains(tn, all);
        // The referButton postback with dpdGameGroup set filters the list by group.
        string byGroup = m.Site.PostBack("referButton", "dpdGameGroup", a.ToString());
        Assert.Contains(s1, byGroup);
        Assert.Contains(s2, byGroup);
        Assert.DoesNotContain(s3, byGroup);

        // A TemplateSql row with gametype 3 plus a type-3 server, used to check that the template
        // dropdown changes its source with the game type.
        int q = (int)PayShop.Insert("insert into TemplateSql (userid, templatename, CurrencyName, ReProportion, gametype, addtime) values (@p0, @p1, '元宝', 1, 3, '')", m.Id, Merchant.Unique("q"));
        string sqlGame = Merchant.Unique("s");
        Game(m, sqlGame, "," + b + ",", q, 3);
        // Changing dpdGameType posts back and refills dpdTemplet, which must then offer q.
        m.Site.DoPostBack("dpdGameType", "", "dpdGameType", "3");
        Assert.Contains("<option value=\"" + q + "\">", m.Site.Html);
        // dpdGameGroup is cleared so only the template filter applies. s3 shares group b with
        // sqlGame but uses a Template row, so it must drop out.
        string bySqlTemplate = m.Site.PostBack("referButton", "dpdTemplet", q.ToString(), "dpdGameGroup", "");
        Assert.Contains(sqlGame, bySqlTemplate);
        Assert.DoesNotContain(s3, bySqlTemplate);

        // Each sort box is named sort_ followed by the game id, and saveIndex writes the posted
        // value into games.sort.
        m.Site.PostBack("saveIndex", "sort_" + g1, "5");
        Assert.Equal("保存分区排序成功", SiteClient.Alert(m.Site.Html));
        Assert.Equal(5, Convert.ToInt32(Scalar("select sort from games where id=@p0", g1)));

        m.Site.Get("/UserApp/servers.aspx");
        // Posting deleteServers with no serverid must be refused.
        m.Site.PostBack("deleteServers");
        Assert.Equal("参数错误", SiteClient.Alert(m.Site.Html));
        // The list page is fetched again because the previous postback left the alert page in
        // Html.
        m.Site.Get("/UserApp/servers.aspx");
        // serverid is a comma list. Deleting g1 and g3 leaves only g2, so the count over all three
        // ids is 1.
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

        // The copy page must prefill the source name and offer b as a group choice, even though
        // the source server is only in a.
        string page = m.Site.Get("/UserApp/CopyServer.aspx?id=" + id);
        Assert.Contains("value=\"" + src + "\"", page);
        Assert.Contains("value=\"" + b + "\"", page);
        // servergroups is posted as "a,b" and must be stored wrapped in commas, ",a,b,", matching
        // the format the Game helper writes.
        m.Site.DoPostBack("lbtnSubmit", "", "txtGameName", copy, "txtHost", "10.0.0.2", "txtPort", "7100", "txtPath", "E:\\mir2",
            "dpdTemplate", t2.ToString(), "servergroups", a + "," + b, "rbtnUpdate", "0");
        Assert.Equal("添加分区成功", SiteClient.Alert(m.Site.Html));
        DataRow r = PayShop.Query("select * from games where userID=@p0 and gameName=@p1", m.Id, copy).Rows[0];
        Assert.Equal("," + a + "," + b + ",", r["groupid"]);
        Assert.Equal("10.0.0.2", r["host"]);
        Assert.Equal(7100, Convert.ToInt32(r["port"]));
        Assert.Equal(t2, Convert.ToInt32(r["TempletID"]));

        // Copying again under the name just created must be refused, because that server now
        // exists for this merchant.
        m.Site.Get("/UserApp/CopyServer.aspx?id=" + id);
        m.Site.DoPostBack("lbtnSubmit", "", "txtGameName", copy, "rbtnUpdate", "0");
        Assert.Equal("分区名称已存在", SiteClient.Alert(m.Site.Html));
    }

    [Fact]
    public void GameListShowsServersByTypeAndGroupSavesSortAndEditGameDeletes()
    {
        Merchant m = SignedIn();
        // other owns s3, which checks that the listing is limited to this merchant's servers; s2
        // is type 2 and s4 holds a's id only as a substring.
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

        // RowControl finds the txtSort box in g1's row by its id cell, and btnEdit saves that box
        // into games.sort.
        m.Site.PostBack("btnEdit", RowControl(byGroup, g1.ToString(), "txtSort"), "7");
        Assert.Equal(7, Convert.ToInt32(Scalar("select sort from games where id=@p0", g1)));

        // Opening EditGame with a type and a gameid deletes the game, then links back to the
        // GameList of that type.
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
        // A server with no groups gets the "no groups" message, and saving the empty form must
        // still succeed.
        Assert.Contains("当前没有分组！", m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + lone));
        m.Site.PostBack("btnShare");
        Assert.Equal("设置成功！", SiteClient.Alert(m.Site.Html));

        int a = Group(m, Merchant.Unique("g")), b = Group(m, Merchant.Unique("g"));
        string gname = Merchant.Unique("s");
        int id = Game(m, gname, "," + a + ",", t);
        string page = m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + id);
        Assert.Contains(gname, page);
        // Only b's box is ticked, posted as "on". That must give exactly one shareGame row for b
        // and none for a, the group the server already belongs to.
        m.Site.PostBack("btnShare", RowControl(page, b.ToString(), "CheckBox1"), "on");
        Assert.Equal("设置成功！", SiteClient.Alert(m.Site.Html));
        Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from shareGame where gameID=@p0 and groupID=@p1", id, b)));
        Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from shareGame where gameID=@p0 and groupID=@p1", id, a)));

        // After reloading, b's box must render as checked.
        page = m.Site.Get("/UserApp/ShareGame.aspx?gameid=" + id);
        string box = RowControl(page, b.ToString(), "CheckBox1");
        Assert.Matches("name=\"" + Regex.Escape(box) + "\"[^>]*checked", page);
        // Removing the checked attributes from the held page means the postback carries no ticked
        // box, and then every shareGame row for the server must be removed.
        m.Site.Html = m.Site.Html.Replace("checked=\"checked\"", "");
        m.Site.PostBack("btnShare");
        Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from shareGame where gameID=@p0", id)));
    }

    /// <summary>
    /// Names of the per-channel bonus boxes in the amount-tier table, each posted as a comma list
    /// aligned with the moneys list; c5 and c6 are not among them.
    /// </summary>
    static readonly string[] Channels = { "c1", "c2", "c3", "c4", "c7", "c8", "c9", "c10", "c11", "c12", "c13", "c14", "c15", "c16", "c17", "c18", "c19", "c20", "c21", "c22", "c23", "c24" };

    [Fact]
    public void RechargeTemplateIsChosenAddedListedEditedAndDeleted()
    {
        Merchant m = SignedIn();
        string choose = m.Site.Get("/UserApp/ChooseConfigPage.aspx");
        Assert.Contains("AddServerConfigInfoPage.aspx?t=2", choose);
        Assert.Contains("modifySQLServerConfigInfoPage.aspx", choose);
        m.Site.Get("/UserApp/AddServerConfigInfoPage.aspx?t=2");
        // t=2 sets the hidden gametype field to 2, and the saved row must keep that value.
        Assert.Equal("2", m.Site.Form()["gametype"]);
        string name = Merchant.Unique("t");
        // mapcode, x and y must be joined into NPCCoordinate "3:330,331". zbmoney, givecommand and
        // zbeiname become Incentivegift "100,item1,屠龙", and jinbimoney with jinbigive becomes
        // RechargeMoney "50,500".
        m.Site.PostBack(null, "configname", name, "moneyname", "元宝", "npcname", "充值使者", "mapcode", "3", "x", "330", "y", "331", "scale", "10",
            "fujiabox", "1", "fujianame", "1", "fjcom", "@fj", "fujiascale", "2", "zbeibox", "1", "zbmoney", "100", "givecommand", "item1", "zbeiname", "屠龙",
            "jinbibox", "1", "jinbimoney", "50", "jinbigive", "500", "tipcount", "3", "gifttype", "1", "wyzf", "10", "zfb", "5");
        Assert.Equal("模板添加成功！", SiteClient.Alert(m.Site.Html));
        DataRow r = PayShop.Query("select * from Template where UserId=@p0 and TemplateName=@p1", m.Id, name).Rows[0];
        int id = Convert.ToInt32(r["ID"]);
        Assert.Equal(2, Convert.ToInt32(r["gametype"]));
        Assert.Equal("3:330,331", r["NPCCoordinate"]);
        Assert.Equal(10, Convert.ToInt32(r["RechargeProportion"]));
        Assert.Equal(1, Convert.ToInt32(r["ShowName"]));
        Assert.Equal(2, Convert.ToInt32(r["ReProportion"]));
        Assert.Equal("100,item1,屠龙", r["Incentivegift"]);
        Assert.Equal("50,500", r["RechargeMoney"]);
        Assert.Equal("10", r["wyzf"]);
        // The template list must link to the edit page for the new id.
        Assert.Contains("modifyServerConfigInfoPage.aspx?id=" + id, m.Site.Get("/UserApp/serverConfigInfoList.aspx"));

        string edit = m.Site.Get("/UserApp/modifyServerConfigInfoPage.aspx?id=" + id);
        Assert.Contains("name=\"mapcode\" value=\"3\"", edit);
        Assert.Contains("name=\"zbeiname\" value=\"屠龙\"", edit);
        Assert.Equal("1", m.Site.Form()["fujianame"]);
        // a browser posts the prefilled row and the blank one under the same names
        m.Site.PostBack(null, "configname", name + "x", "scale", "20", "mapcode", "3,", "x", "330,", "y", "331,",
            "zbmoney", "100,", "givecommand", "item1,", "zbeiname", "屠龙,", "jinbimoney", "50,", "jinbigive", "500,", "wyzf", "12", "zfb", "5");
        // Trailing blank entries such as "3," must be dropped, so NPCCoordinate and Incentivegift
        // must come back unchanged after the edit.
        Assert.Equal("模板修改成功！", SiteClient.Alert(m.Site.Html));
        r = PayShop.Query("select * from Template where ID=@p0", id).Rows[0];
        Assert.Equal(name + "x", r["TemplateName"]);
        Assert.Equal(20, Convert.ToInt32(r["RechargeProportion"]));
        Assert.Equal("3:330,331", r["NPCCoordinate"]);
        Assert.Equal(1, Convert.ToInt32(r["IsPresentation"]));
        Assert.Equal("100,item1,屠龙", r["Incentivegift"]);
        Assert.Equal("12", r["wyzf"]);
        // 按金额 with only the second amount box filled
        m.Site.Get("/UserApp/modifyServerConfigInfoPage.aspx?id=" + id);
        // moneys ",100" with c1 ",7" means the first tier is blank and the second is amount 100
        // with a c1 bonus of 7. Blank tiers are skipped, which yields wyzf "1:100,7". Every other
        // channel posts ",".
        System.Collections.Generic.List<string> f = new System.Collections.Generic.List<string> { "mapcode", "3,", "x", "330,", "y", "331,", "gifttype", "0", "moneys", ",100" };
        foreach (string c in Channels) { f.Add(c); f.Add(c == "c1" ? ",7" : ","); }
        // f.ToArray() passes the pairs as one flat name, value, name, value array.
        m.Site.PostBack(null, f.ToArray());
        Assert.Equal("模板修改成功！", SiteClient.Alert(m.Site.Html));
        Assert.Equal("1:100,7", Scalar("select wyzf from Template where ID=@p0", id));

        // SignedIn creates a different merchant, whose session must not load the owner's template
        // by id.
        Merchant other = SignedIn();
        Assert.DoesNotContain(name, other.Site.Get("/UserApp/modifyServerConfigInfoPage.aspx?id=" + id));
        other.Site.Html = edit;   // the owner's edit form, posted in another merchant's session
        other.Site.PostBack(null, "configname", name + "y");
        // Posting the owner's form from the other session must fail and leave the name as the
        // owner last saved it.
        Assert.Equal("模板修改失败！", SiteClient.Alert(other.Site.Html));
        Assert.Equal(name + "x", Scalar("select TemplateName from Template where ID=@p0", id));
        // Deleting by id from the other session must fail, while the owner's own delete must
        // succeed.
        other.Site.Get("/UserApp/deleteServerConfigInfo.aspx?id=" + id);
        Assert.Equal("模板删除失败！", SiteClient.Alert(other.Site.Html));
        m.Site.Get("/UserApp/deleteServerConfigInfo.aspx?id=" + id);
        Assert.Equal("模板删除成功！", SiteClient.Alert(m.Site.Html));
        Assert.Null(Scalar("select ID from Template where ID=@p0", id));
    }

    [Fact]
    public void TemplateFormRefusesAnEmptyNameOrRatio()
    {
        Merchant m = SignedIn();
        m.Site.Get("/UserApp/AddServerConfigInfoPage.aspx?t=1");
        m.Site.PostBack(null, "configname", "", "moneyname", "元宝");
        Assert.Equal("模板名称不能为空！", SiteClient.Alert(m.Site.Html));
        m.Site.Get("/UserApp/AddServerConfigInfoPage.aspx?t=1");
        // A scale of "x" is not a number, so the ratio check must refuse it.
        m.Site.PostBack(null, "configname", Merchant.Unique("t"), "moneyname", "元宝", "scale", "x");
        Assert.Equal("请正确填写充值比例！", SiteClient.Alert(m.Site.Html));
    }

    [Fact]
    public void TemplatePagesStopWithoutASession()
    {
        // The exact body each template page must return when there is no merchant session.
        const string Timeout = "<script>alert('登陆超时！');top.location = '../Default.aspx';</script>";
        // A fresh client has never signed in, so it carries no session cookie.
        SiteClient site = new SiteClient();
        foreach (string page in new[] { "AddServerConfigInfoPage.aspx?t=1", "modifyServerConfigInfoPage.aspx", "getGiftTypeTemplate.aspx?gifttype=1&id=0" })
        {
            Assert.Equal(Timeout, site.Get("/UserApp/" + page).Trim());
        }
        Merchant m = SignedIn();
        string name = Merchant.Unique("q");
        // expired gets the signed-in form and URL but not the session's cookies. Submitting it
        // must return the timeout body and write no TemplateSql row.
        SiteClient expired = new SiteClient { Html = m.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx"), Url = m.Site.Url };
        expired.PostBack(null, "configname", name, "moneyname", "元宝", "dbname", "gamedb", "dbuser", "sa");
        Assert.Equal(Timeout, expired.Html.Trim());
        Assert.Null(Scalar("select id from TemplateSql where templatename=@p0", name));
    }

    [Fact]
    public void GiftTablesArePrefilledFromTheTemplate()
    {
        Merchant m = SignedIn();
        // gifttype 1 renders the flat table with a dxzf field. gifttype 0 with id 0 renders the
        // tier table with a default first amount of 2000.
        Assert.Contains("name=\"dxzf\"", m.Site.Get("/UserApp/getGiftTypeTemplate.aspx?gifttype=1&id=0"));
        Assert.Contains("name='moneys' value='2000'", m.Site.Get("/UserApp/getGiftTypeTemplate.aspx?gifttype=0&id=0"));
        int flat = Template(m, Merchant.Unique("t"), "10");
        // The flat table must prefill the template's wyzf. For a merchant who does not own the
        // template, the table must omit the field.
        Assert.Matches("name=\"wyzf\"[^>]*value=\"10\"", m.Site.Get("/UserApp/getGiftTypeTemplate.aspx?gifttype=1&id=" + flat));
        Assert.DoesNotContain("name=\"wyzf\"", SignedIn().Site.Get("/UserApp/getGiftTypeTemplate.aspx?gifttype=1&id=" + flat));
        // In "0:50,5|1:100,8" each tier is index:amount,bonus. The second tier must appear as
        // moneys 100 with its i1-c box holding 8.
        int tiers = Template(m, Merchant.Unique("t"), "0:50,5|1:100,8");
        string table = m.Site.Get("/UserApp/getGiftTypeTemplate.aspx?gifttype=0&id=" + tiers);
        Assert.Contains("name='moneys' value='100'", table);
        Assert.Matches("i1-c\" value=\"8\"", table);
    }

    [Fact]
    public void SqlGameTemplateIsAddedAndEdited()
    {
        Merchant m = SignedIn();
        string name = Merchant.Unique("q");
        m.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx");
        System.Collections.Generic.List<string> f = new System.Collections.Generic.List<string> { "configname", name, "moneyname", "元宝", "scale", "10",
            "sqltype", "2", "dbname", "gamepay", "dbport", "3306", "dbuser", "gamepay", "dbpwd", "gamepay",
            "diysql", "update account set point=point+{$point} where name='{$username}'", "gifttype", "0", "moneys", "50,100" };
        // moneys "50,100" with c1 "5,8" pair up by position into tiers 0 and 1, giving wyzf
        // "0:50,5|1:100,8".
        foreach (string c in Channels) { f.Add(c); f.Add(c == "c1" ? "5,8" : ","); }
        m.Site.PostBack(null, f.ToArray());
        Assert.Equal("模板添加成功！", SiteClient.Alert(m.Site.Html));
        DataRow r = PayShop.Query("select * from TemplateSql where userid=@p0 and templatename=@p1", m.Id, name).Rows[0];
        int id = Convert.ToInt32(r["id"]);
        // sqltype is stored as databasetype, dbport as databaseport, and diysql as yselsql, with
        // its {$...} placeholders kept verbatim.
        Assert.Equal(2, Convert.ToInt32(r["databasetype"]));
        Assert.Equal(3306, Convert.ToInt32(r["databaseport"]));
        Assert.Equal("update account set point=point+{$point} where name='{$username}'", r["yselsql"]);
        Assert.Equal("0:50,5|1:100,8", r["wyzf"]);
        Assert.Equal(3, Convert.ToInt32(r["gametype"]));
        Assert.Contains("modifySQLServerConfigInfoPage.aspx?id=" + id, m.Site.Get("/UserApp/serverConfigInfoList.aspx"));
        // SQL templates are read back through getGifTypeSQLTemplate.aspx, a different page from
        // getGiftTypeTemplate.aspx used for Template rows.
        Assert.Contains("i1-c\" value=\"8\"", m.Site.Get("/UserApp/getGifTypeSQLTemplate.aspx?gifttype=0&id=" + id));

        m.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx?id=" + id);
        Assert.Equal("2", m.Site.Form()["sqltype"]);
        Assert.Equal("0", m.Site.Form()["gifttype"]);
        // Switching gifttype to 1 with wyzf 6 must replace the tier string with the flat value
        // "6".
        m.Site.PostBack(null, "dbname", "gamedb", "gifttype", "1", "wyzf", "6");
        Assert.Equal("模板修改成功！", SiteClient.Alert(m.Site.Html));
        r = PayShop.Query("select * from TemplateSql where id=@p0", id).Rows[0];
        Assert.Equal("gamedb", r["databasename"]);
        Assert.Equal("6", r["wyzf"]);
        Assert.Matches("name=\"wyzf\"[^>]*value=\"6\"", m.Site.Get("/UserApp/getGifTypeSQLTemplate.aspx?gifttype=1&id=" + id));
        Merchant other = SignedIn();
        Assert.DoesNotContain("name=\"wyzf\"", other.Site.Get("/UserApp/getGifTypeSQLTemplate.aspx?gifttype=1&id=" + id));
        Assert.DoesNotContain(name, other.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx?id=" + id));
        other.Site.Html = m.Site.Get("/UserApp/modifySQLServerConfigInfoPage.aspx?id=" + id);   // the owner's form, posted in another merchant's session
        other.Site.PostBack(null, "dbname", "otherdb");
        Assert.Equal("模板修改失败！", SiteClient.Alert(other.Site.Html));
        Assert.Equal("gamedb", Scalar("select databasename from TemplateSql where id=@p0", id));
        // the pay page reads a SQL game's ratio from the template's ReProportion
        Assert.Equal("10", SystemBLL.Game.PayListDLL.getPay_RechargeProportion_sql(id).Tables[0].Rows[0]["RechargeProportion"].ToString());
    }
}
