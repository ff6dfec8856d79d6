/*
 * Covers the administrator's order, delivery-log, purge, payout, settlement, withdrawal and
 * statistics pages. AdminSession is an xUnit class fixture: a single logged-in SiteClient with a
 * preset Referer that every test in a class shares, plus static helpers that insert orders and
 * delivery-log rows by SQL and read values out of rendered HTML (the message text, table rows as
 * pipe-joined cells, repeater field names and chart series). Because the session and database are
 * shared, each test scopes its checks to a merchant, agent or value it has just created, so rows
 * from other tests or earlier runs do not change the outcome. AdminResendTests adds a second
 * fixture that provides listening game-side endpoints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Net;
using Tests.Support;
using Xunit;

// Issue 8: the administrator's orders, re-sends, purges, settlements, withdrawals and statistics (~/admin/),
// on merchants, agents, orders and rows each test inserts with unique values.
public class AdminSession
{
    /// <summary>
    /// One client per fixture instance: all tests of a class reuse this login, cookies and Referer.
    /// </summary>
    public readonly SiteClient Site = new SiteClient();

    public AdminSession()
    {
        Site.LoginAdmin();
        // the pages go back to Request.UrlReferrer, as they do behind the order list's links
        Site.Referer = SiteClient.BaseUrl + "admin/admin_body.aspx";
    }

    /// <summary>The text ShowMessage puts in ~/Templet/message.html, else the first alert.</summary>
    public static string Message(string html)
    {
        // The match is non-greedy and not Singleline, so it takes the first div whose text sits on
        // one line; otherwise the first alert is returned, which can be null.
        Match m = Regex.Match(html, "<div>(.*?)</div>");
        return m.Success ? m.Groups[1].Value : SiteClient.Alert(html);
    }

    /// <summary>
    /// Returns null only when there is no row; a row whose value is SQL NULL gives DBNull.Value, so
    /// Assert.Null on this means "no such row".
    /// </summary>
    public static object Scalar(string sql, params object[] args)
    {
        DataTable t = PayShop.Query(sql, args);
        return t.Rows.Count == 0 ? null : t.Rows[0][0];
    }

    /// <summary>All pages of a URL-paged list (?pageindex=N) joined.</summary>
    public string AllPages(string path)
    {
        // The total page count comes from the "第1/N页" marker on the first page; without it only
        // that page is returned. With N = 3, pageindex 2 and 3 are fetched and appended.
        string all = Site.Get(path);
        Match m = Regex.Match(all, "第1/(\\d+)页");
        for (int i = 2; m.Success && i <= int.Parse(m.Groups[1].Value); i++)
            all += Site.Get(path + (path.Contains("?") ? "&" : "?") + "pageindex=" + i);
        return all;
    }

    /// <summary>The cells of the first table row holding the text, as "a|b|c", or null.</summary>
    public static string Row(string html, string text)
    {
        // Only bare "<tr>" tags match, Singleline lets a row span lines, and cells become "|" only
        // where "</td><td>" are adjacent; "<td>5</td><td>abc</td>" gives "5|abc" once the tags are
        // stripped.
        foreach (Match m in Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
            if (m.Value.Contains(text))
                return Regex.Replace(m.Groups[1].Value.Replace("</td><td>", "|"), "<[^>]+>", "").Trim();
        return null;
    }

    public static int Rows(string html, string text)
    {
        // Counts every bare row containing the text, so a text that also appears in a header would
        // be counted too.
        int n = 0;
        foreach (Match m in Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
            if (m.Value.Contains(text)) n++;
        return n;
    }

    /// <summary>An order: userPrice 80%, agentPrice 5%, sysPrice 10% of the price.</summary>
    public static string Order(int userId, int status, decimal price, DateTime? when = null, string type = "网银支付",
        string gameUser = "player1", string sendCode = "", int state = 0, int gameId = 0)
    {
        // Each order gets a unique number, which is what tests search and assert on; a price of
        // 100 stores 80, 5 and 10 as the merchant, agent and platform parts.
        string no = Merchant.Unique("ao");
        PayShop.Insert("insert into orders (userID, gameID, gameUser, orderNo, status, state, agentstate, clientstate, price, userPrice, agentPrice, sysPrice, type, sendCode, createDate)"
            + " values (@p0, @p1, @p2, @p3, @p4, @p5, 0, 1, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
            userId, gameId, gameUser, no, status, state, price, price * 0.8m, price * 0.05m, price * 0.1m, type, sendCode, when ?? DateTime.Now.AddSeconds(-5));
        return no;
    }

    public static long YbState(int userId, string gameUser, int state, DateTime orderDate, string orderNo = "")
    {
        // Delivery-log rows are always inserted with game 0, a fixed pay type and price 10; the
        // returned id lets purge tests check single rows.
        return PayShop.Insert("insert into YbState (state, createDate, userID, gameID, gameUser, orderNo, orderDate, type, sendCode, price) values (@p0, now(), @p1, 0, @p2, @p3, @p4, '支付宝', '', 10)",
            state, userId, gameUser, orderNo, orderDate);
    }

    /// <summary>The name a repeater row control got in the rendered page (repList$ctlNN$id), first row.</summary>
    public static string Field(string html, string id)
    {
        // Returns an empty string when no such control is rendered, so a PostBack with it would
        // post a field under an empty name.
        return Regex.Match(html, "name=\"(repList\\$\\w+\\$" + id + ")\"").Groups[1].Value;
    }

    /// <summary>The set values of one dataset of the chart the FusionCharts stand-in rendered.</summary>
    public static List<decimal> Series(string html, string name)
    {
        // The chart data is the HTML-decoded FlashVars XML; the named dataset's value attributes
        // are read in order and parsed with decimal.Parse, which throws on an empty or non-numeric
        // value.
        string xml = WebUtility.HtmlDecode(Regex.Match(html, "FlashVars=\"([^\"]*)\"").Groups[1].Value);
        string set = Regex.Match(xml, "<dataset seriesName='" + name + "'\\s*>(.*?)</dataset>").Groups[1].Value;
        List<decimal> values = new List<decimal>();
        foreach (Match m in Regex.Matches(set, "value='([^']*)'")) values.Add(decimal.Parse(m.Groups[1].Value));
        return values;
    }
}

public class AdminOrderTests : IClassFixture<AdminSession>
{
    readonly AdminSession a;
    readonly SiteClient s;
    static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");

    public AdminOrderTests(AdminSession session)
    {
        // xUnit passes the same fixture instance to every test of the class, so s is one shared
        // session.
        a = session;
        s = session.Site;
    }

    static string Message(string html) { return AdminSession.Message(html); }
    static string Row(string html, string text) { return AdminSession.Row(html, text); }
    static object Scalar(string sql, params object[] args) { return AdminSession.Scalar(sql, args); }
    static string Order(int userId, int status, decimal price, DateTime? when = null, string type = "网银支付", string gameUser = "player1", string sendCode = "", int state = 0, int gameId = 0)
    {
        return AdminSession.Order(userId, status, price, when, type, gameUser, sendCode, state, gameId);
    }

    // ---- orders ----

    [Fact]
    public void OrderListFiltersByStatusAndEachFieldAndTotalsTheSelection()
    {
        Merchant m = Merchant.Create();
        string code = Merchant.Unique("sc");
        string o1 = Order(m.Id, 1, 100, type: "支付宝", gameUser: "pa", sendCode: code);
        string o2 = Order(m.Id, 1, 60, type: "财付通", gameUser: "pb");
        string o3 = Order(m.Id, 0, 30);
        string o4 = Order(m.Id, 2, 40);

        // The status in the query string picks the view; search then narrows it to this test's
        // merchant.
        s.Get("/admin/admin_Order.aspx?status=1");
        s.PostBack("btn_Search", "txtUserName", m.Name);
        Assert.NotNull(Row(s.Html, o1));
        Assert.NotNull(Row(s.Html, o2));
        Assert.Null(Row(s.Html, o3));
        // Only o1 (100) and o2 (60) have status 1, so the selection is 160 and the merchant share
        // is 160 × 0.8 = 128; the trailing "<" shows the number ends there.
        Assert.Contains("查询金额：128<", s.Html);
        // Agent 160 × 0.05 = 8 and platform 160 × 0.1 = 16 come from the same two orders.
        Assert.Contains("订单金额：160 代理金额：8 平台金额：16<", s.Html);

        // PostBack keeps earlier field values unless they are posted again, so each later search
        // clears the previous filter by posting "" or "0".
        Assert.Equal(1, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", m.Name, "dropPayType", "支付宝"), m.Name));
        Assert.Equal(1, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", m.Name, "dropPayType", "0", "txtGameUser", "pb"), o2));
        Assert.Equal(1, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", "", "txtGameUser", "", "txtSendCode", code), o1));
        Assert.Equal(1, AdminSession.Rows(s.PostBack("btn_Search", "txtSendCode", "", "txtOrderNo", o2), m.Name));
        string tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        // A range covering only tomorrow must match none of the orders just inserted.
        Assert.Equal(0, AdminSession.Rows(s.PostBack("btn_Search", "txtOrderNo", "", "txtUserName", m.Name, "txtDateBegin", tomorrow, "txtDateEnd", tomorrow), m.Name));

        // the deducted view totals the deducted orders
        s.Get("/admin/admin_Order.aspx?status=2");
        s.PostBack("btn_Search", "txtUserName", m.Name);
        Assert.NotNull(Row(s.Html, o4));
        // o4 is this merchant's only status-2 order, so the deducted total is its price of 40.
        Assert.Contains("代理扣单金额：40 ", s.Html);
    }

    [Fact]
    public void OrderListPagesEighteenAtATimeAndRefusesAnUnknownStatus()
    {
        Merchant m = Merchant.Create();
        for (int i = 0; i < 20; i++) Order(m.Id, -1, 1);
        s.Get("/admin/admin_Order.aspx?status=-1");
        // 20 orders over pages of 18 give 18 on the first page and 2 after the pager postback.
        Assert.Equal(18, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", m.Name), m.Name));
        Assert.Equal(2, AdminSession.Rows(s.DoPostBack("ListPage", "2"), m.Name));

        // A status outside the known menu values is refused with the page's message.
        Assert.Equal("请选择正确的菜单", Message(s.Get("/admin/admin_Order.aspx?status=7")));
    }

    [Fact]
    public void EditOrderSetsTheStatusByHandOnlyWhereTheRulesAllow()
    {
        Merchant m = Merchant.Create();
        string wait = Order(m.Id, -1, 20);
        // A delivery-log row for the waiting order lets the test show that a manual success
        // removes it.
        AdminSession.YbState(m.Id, "player1", 0, DateTime.Now, wait);
        Assert.Equal("操作成功", Message(s.Get("/admin/admin_EditOrder.aspx?status=1&orderNo=" + wait)));
        Assert.Equal(1, Convert.ToInt32(Scalar("select status from orders where orderNo=@p0", wait)));
        Assert.Null(Scalar("select id from YbState where orderNo=@p0", wait));

        // deducted (2) only after a system deduction (3)
        Assert.Equal("操作失败", Message(s.Get("/admin/admin_EditOrder.aspx?status=2&orderNo=" + wait)));
        Assert.Equal("操作成功", Message(s.Get("/admin/admin_EditOrder.aspx?status=3&orderNo=" + wait)));
        Assert.Equal("操作成功", Message(s.Get("/admin/admin_EditOrder.aspx?status=2&orderNo=" + wait)));
        Assert.Equal(2, Convert.ToInt32(Scalar("select status from orders where orderNo=@p0", wait)));

        // a failed order, a settled order (state 1) and an unknown status are refused
        string failed = Order(m.Id, 0, 20), settled = Order(m.Id, 1, 20, state: 1);
        Assert.Equal("操作失败", Message(s.Get("/admin/admin_EditOrder.aspx?status=1&orderNo=" + failed)));
        Assert.Equal("操作失败", Message(s.Get("/admin/admin_EditOrder.aspx?status=3&orderNo=" + settled)));
        Assert.Equal("参数错误", Message(s.Get("/admin/admin_EditOrder.aspx?status=5&orderNo=" + failed)));
        // The refused calls must leave both orders at their original status.
        Assert.Equal(0, Convert.ToInt32(Scalar("select status from orders where orderNo=@p0", failed)));
        Assert.Equal(1, Convert.ToInt32(Scalar("select status from orders where orderNo=@p0", settled)));
    }

    // ---- delivery log and re-send ----

    [Fact]
    public void DeliveryLogFiltersByMerchantAndStateAndPages()
    {
        Merchant m = Merchant.Create();
        // 19 delivered rows plus 1 failed row make 20 for the merchant: 18 on page one, 2 on page
        // two.
        for (int i = 0; i < 19; i++) AdminSession.YbState(m.Id, "pl", 1, DateTime.Now, Merchant.Unique("y"));
        AdminSession.YbState(m.Id, "pl0", 0, DateTime.Now, Merchant.Unique("y"));
        s.Get("/admin/admin_YbState.aspx");
        Assert.Equal(18, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", m.Name), m.Name));
        Assert.Equal(2, AdminSession.Rows(s.DoPostBack("ListPage", "2"), m.Name));
        Assert.Equal(1, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", m.Name, "dropState", "0"), m.Name));
        // The one state-0 row is found again through its game user with dropState -1.
        Assert.Equal(1, AdminSession.Rows(s.PostBack("btn_Search", "txtUserName", m.Name, "dropState", "-1", "txtGameUser", "pl0"), m.Name));
    }

    [Fact]
    public void ResendToAMySqlGameDatabaseCreditsThePlayerAndLogsTheOutcome()
    {
        Merchant m = Merchant.Create();
        string player = Merchant.Unique("pl");
        // The player table lives in the test's own database, so the MySQL credit can be checked
        // with a plain query.
        PayShop.Insert("create table if not exists bfyb_players (name varchar(50) primary key, point int default 0)");
        PayShop.Insert("insert into bfyb_players (name, point) values (@p0, 5)", player);
        // The npcName column joins npc and a SQL template with "|"; {$point} and {$username} are
        // placeholders the page fills in.
        Func<string, long> game = npc => PayShop.Insert("insert into games (gameName, gameType, userID, host, port, gamePath, npcName, yuanbao, version, createDate) values ('库区', 3, @p0, '127.0.0.1', 3306, '3306+gamepay+gamepay+gamepay', @p1, 100, 1, now())",
            m.Id, npc + "|update bfyb_players set point=point+{$point} where name='{$username}'");
        // The game created with "2" is the one the assertions treat as a MySQL target, and the one
        // with "1" as a SQL Server target.
        long mysql = game("2"), mssql = game("1");

        s.Get("/admin/admin_bfyb.aspx");
        Assert.Equal("补发成功", Message(s.PostBack("btn_Submit", "txtID", mysql.ToString(), "txtGameUser", player, "txtMoney", "10")));
        // The player starts with 5 points and 10 is credited at a yuanbao rate of 100, so 5 + 10 ×
        // 100 = 1005.
        Assert.Equal(1005, Convert.ToInt32(Scalar("select point from bfyb_players where name=@p0", player)));
        // The re-send is logged with state 1, the admin re-send type and the posted amount rather
        // than the points.
        Assert.Equal("1|管理员补发|10", Convert.ToString(Scalar("select concat(state,'|',type,'|',price) from YbState where gameID=@p0 and gameUser=@p1", mysql, player)));

        // no such player: the code's own message, logged as failed
        s.Get("/admin/admin_bfyb.aspx");
        Assert.Equal("用户：gamepay不存在!", Message(s.PostBack("btn_Submit", "txtID", mysql.ToString(), "txtGameUser", "nobody" + player, "txtMoney", "10")));
        Assert.Equal(0, Convert.ToInt32(Scalar("select state from YbState where gameID=@p0 and gameUser=@p1", mysql, "nobody" + player)));

        // a SQL Server game database can't be reached here: the code's connection-failure message
        s.Get("/admin/admin_bfyb.aspx");
        Assert.Equal("连接数据库失败,请检查配置信息!", Message(s.PostBack("btn_Submit", "txtID", mssql.ToString(), "txtGameUser", player, "txtMoney", "10")));
        Assert.Equal(0, Convert.ToInt32(Scalar("select state from YbState where gameID=@p0 and gameUser=@p1", mssql, player)));

        // a game path too short for the credentials: reported and logged as failed
        PayShop.Insert("update games set gamePath='3306' where id=@p0", mysql);
        s.Get("/admin/admin_bfyb.aspx");
        Assert.Equal("补发失败", Message(s.PostBack("btn_Submit", "txtID", mysql.ToString(), "txtGameUser", player, "txtMoney", "10")));
        // The filter on state 0 skips the earlier successful row for the same player.
        Assert.Equal("0|10", Convert.ToString(Scalar("select concat(state,'|',price) from YbState where gameID=@p0 and gameUser=@p1 and state=0", mysql, player)));

        s.Get("/admin/admin_bfyb.aspx");
        // A non-numeric amount is refused before any game database is contacted.
        Assert.Equal("金额格式错误", Message(s.PostBack("btn_Submit", "txtID", mysql.ToString(), "txtGameUser", player, "txtMoney", "x")));
    }

    // ---- purges ----

    [Fact]
    public void DeleteBillPurgesOrdersOfTheChosenStatusBeforeTheDate()
    {
        Merchant m = Merchant.Create();
        // Orders 20 and 10 days old around the default date, plus an old successful one, show that
        // both the date and the status limit the purge.
        string old = Order(m.Id, 0, 5, DateTime.Now.AddDays(-20)), recent = Order(m.Id, 0, 5, DateTime.Now.AddDays(-10));
        string oldOk = Order(m.Id, 1, 5, DateTime.Now.AddDays(-20));
        s.Get("/admin/admin_DeleteBill.aspx");
        // The date field defaults to 15 days before today.
        Assert.Equal(DateTime.Now.AddDays(-15).ToString("yyyy-MM-dd"), s.Form()["txtDate"]);

        // an empty date fails to parse and purges nothing
        s.PostBack("btn_Submit", "ddlType", "fail", "txtDate", "");
        Assert.Equal(500, s.Status);
        Assert.NotNull(PayShop.Order(old));

        s.Get("/admin/admin_DeleteBill.aspx");
        // Other tests' old failed orders may also be purged, so only a positive count is required.
        Assert.Matches("^成功清除[1-9]\\d*条订单！$", Message(s.PostBack("btn_Submit", "ddlType", "fail")));
        Assert.Null(PayShop.Order(old));
        Assert.NotNull(PayShop.Order(recent));
        Assert.NotNull(PayShop.Order(oldOk));
    }

    [Fact]
    public void DeleteRecordPurgesSettlementsAndPayoutsBeforeTheDateAndClearsPaidAmounts()
    {
        Merchant m = Merchant.Create();
        PayShop.Insert("update users set pay=50 where id=@p0", m.Id);
        Func<string, int, long> add = (sql, days) => PayShop.Insert(sql, m.Id, DateTime.Now.AddDays(days));
        string set = "insert into settlement (types, userID, setQty, setMoney, remark, setDate) values (1, @p0, 1, 1, '提成结算', @p1)";
        string pay = "insert into ClearingRecord (types, userID, payMoney, payDate) values (1, @p0, 1, @p1)";
        // Each table gets one row 20 days old and one 5 days old; the posts keep the form's own
        // date, which must fall between them.
        long setOld = add(set, -20), setNew = add(set, -5), payOld = add(pay, -20), payNew = add(pay, -5);

        s.Get("/admin/admin_DeleteRecord.aspx");
        Assert.StartsWith("成功清除", Message(s.PostBack("btn_Search", "ddlType", "1")));
        Assert.Null(Scalar("select id from settlement where id=@p0", setOld));
        Assert.NotNull(Scalar("select id from settlement where id=@p0", setNew));

        s.Get("/admin/admin_DeleteRecord.aspx");
        s.PostBack("btn_Search", "ddlType", "2");
        Assert.Null(Scalar("select id from ClearingRecord where id=@p0", payOld));
        Assert.NotNull(Scalar("select id from ClearingRecord where id=@p0", payNew));

        s.Get("/admin/admin_DeleteRecord.aspx");
        s.PostBack("btn_Search", "ddlType", "3");
        // Type 3 removes no rows; it sets the paid amount of 50 back to 0.
        Assert.Equal(0m, Convert.ToDecimal(Scalar("select pay from users where id=@p0", m.Id)));
    }

    [Fact]
    public void DeleteStatePurgesDeliveryRowsOfTheStateBeforeTheDateOnly()
    {
        Merchant m = Merchant.Create();
        // An old failed row, a recent failed row and an old delivered row: only the first matches
        // both the state and the date.
        long oldFail = AdminSession.YbState(m.Id, "pl", 0, DateTime.Now.AddDays(-20));
        long newFail = AdminSession.YbState(m.Id, "pl", 0, DateTime.Now.AddDays(-5));
        long oldOk = AdminSession.YbState(m.Id, "pl", 1, DateTime.Now.AddDays(-20));
        s.Get("/admin/admin_DeleteState.aspx");
        // An empty date fails with status 500 and removes nothing.
        s.PostBack("btn_Submit", "dropState", "0", "txtDate", "");
        Assert.Equal(500, s.Status);
        Assert.NotNull(Scalar("select id from YbState where id=@p0", oldFail));

        s.Get("/admin/admin_DeleteState.aspx");
        Assert.Equal("清理成功", Message(s.PostBack("btn_Submit", "dropState", "0")));
        Assert.Null(Scalar("select id from YbState where id=@p0", oldFail));
        Assert.NotNull(Scalar("select id from YbState where id=@p0", newFail));
        Assert.NotNull(Scalar("select id from YbState where id=@p0", oldOk));
    }

    // ---- payouts and settlements ----

    [Fact]
    public void MerchantPayoutWritesAClearingRecordAndMovesUnpaidToPaid()
    {
        Merchant m = Merchant.Create();
        PayShop.Insert("update users set pay=0, notPay=500 where id=@p0", m.Id);
        s.Get("/admin/admin_UserPayList.aspx?userID=" + m.Id);
        Assert.Equal(1, AdminSession.Rows(s.Html, m.Name));
        string remark = Merchant.Unique("r");
        // The repeater names of the amount and remark boxes are read from the page, since their
        // ctl numbers depend on how the rows render.
        Assert.Equal("结算成功", Message(s.PostBack("BtnPay", AdminSession.Field(s.Html, "txtPayMoney"), "200", AdminSession.Field(s.Html, "txtRemark"), remark)));
        // Paying 200 moves it from unpaid to paid: 0 + 200 and 500 − 200.
        Assert.Equal("200.00|300.00", Convert.ToString(Scalar("select concat(pay,'|',notPay) from users where id=@p0", m.Id)));
        // The clearing record copies the merchant's bank name, type and card at payout time.
        Assert.Equal("1|200|张三|工商银行|6222000011112222", Convert.ToString(Scalar("select concat(types,'|',payMoney,'|',bankName,'|',bankType,'|',bankCard) from ClearingRecord where userID=@p0 and remark=@p1", m.Id, remark)));

        // an amount that is no number settles nothing and does not break the page
        s.Get("/admin/admin_UserPayList.aspx?userID=" + m.Id);
        Assert.Equal("结算成功", Message(s.PostBack("BtnPay", AdminSession.Field(s.Html, "txtPayMoney"), "x")));
        // The "x" post still shows the success message, but both balances stay at 200 and 300.
        Assert.Equal("200.00|300.00", Convert.ToString(Scalar("select concat(pay,'|',notPay) from users where id=@p0", m.Id)));

        // a bad parameter sends the browser to the back office's right pane
        Assert.Contains("location.href = 'admin_body.aspx'", s.Get("/admin/admin_UserPayList.aspx?userID=x"));
    }

    [Fact]
    public void AgentPayoutWritesAClearingRecordAndMovesUnpaidToPaid()
    {
        Agent ag = Agent.Create();
        PayShop.Insert("update agent set pay=0, notPay=300, bankUser='李四', bankCard='6222' where id=@p0", ag.Id);
        s.Get("/admin/admin_AgentPayList.aspx?agentID=" + ag.Id);
        string remark = Merchant.Unique("r");
        Assert.Equal("结算成功", Message(s.PostBack("BtnPay", AdminSession.Field(s.Html, "txtPayMoney"), "120", AdminSession.Field(s.Html, "txtRemark"), remark)));
        // The agent's 300 unpaid becomes 120 paid and 180 unpaid, and the record is written with
        // types 0.
        Assert.Equal("120|180", Convert.ToString(Scalar("select concat(pay,'|',notPay) from agent where id=@p0", ag.Id)));
        Assert.Equal("0|120|李四", Convert.ToString(Scalar("select concat(types,'|',payMoney,'|',bankName) from ClearingRecord where userID=@p0 and remark=@p1", ag.Id, remark)));
        s.Get("/admin/admin_AgentPayList.aspx?agentID=" + ag.Id);
        Assert.Equal("结算成功", Message(s.PostBack("BtnPay", AdminSession.Field(s.Html, "txtPayMoney"), "x")));
        Assert.Equal("120|180", Convert.ToString(Scalar("select concat(pay,'|',notPay) from agent where id=@p0", ag.Id)));
        Assert.Contains("location.href = 'admin_body.aspx'", s.Get("/admin/admin_AgentPayList.aspx?agentID=x"));
    }

    /// <summary>An agent with one merchant: yesterday a success of 100 and a deduction of 50, today a success of 1000.</summary>
    static Merchant AgentWithOrders(out Agent ag)
    {
        ag = Agent.Create();
        // Preset paid and unpaid values of 11 and 22 make those columns easy to spot in the
        // settlement rows.
        PayShop.Insert("update agent set pay=11, notPay=22 where id=@p0", ag.Id);
        Merchant m = ag.AddMerchant();
        Order(m.Id, 1, 100, DateTime.Now.AddDays(-1));
        Order(m.Id, 2, 50, DateTime.Now.AddDays(-1));
        Order(m.Id, 1, 1000);
        return m;
    }

    [Fact]
    public void AgentSettlementAndDeductionPagesShowAmountsUpToYesterdayByAgentName()
    {
        Agent ag;
        AgentWithOrders(out ag);
        foreach (string page in new[] { "admin_AgentSettlement.aspx", "admin_AgentKCSettlement.aspx" })
        {
            s.Get("/admin/" + page);
            s.PostBack("BtnSearch", "txtUser", ag.Name);
            Assert.Equal(1, AdminSession.Rows(s.Html, ag.Name));
            // 5.00 matches 5% of yesterday's 100 success and 40.00 matches 80% of yesterday's 50
            // deduction; today's 1000 adds nothing, so it falls outside the range.
            Assert.StartsWith(ag.Id + "|" + ag.Name + "|11|22|5.00|40.00", Row(s.Html, ag.Name));
        }
    }

    [Fact]
    public void MerchantSettlementShowsEarningsUpToYesterdayByName()
    {
        Agent ag;
        Merchant m = AgentWithOrders(out ag);
        s.Get("/admin/admin_UserSettlement.aspx");
        s.PostBack("btn_Search", "txtUser", m.Name);
        Assert.Equal(1, AdminSession.Rows(s.Html, m.Name));
        // 80.00 is 80% of yesterday's 100 success; the row ends by naming the merchant's agent.
        Assert.StartsWith(m.Id + "|" + m.Name + "|0.00|0.00|80.00|" + ag.Name, Row(s.Html, m.Name));
    }

    [Fact]
    public void OpenSettlementRequestsOfAgentsAndMerchantsAreListed()
    {
        Agent ag;
        Merchant m = AgentWithOrders(out ag);
        // One open request each for the agent (types 0) and the merchant (types 1), so both lists
        // gain a row.
        PayShop.Insert("insert into Reckoning (types, userID, Status, date) values (0, @p0, 0, now()), (1, @p1, 0, now())", ag.Id, m.Id);
        // All pages are joined because the open-request lists can run past one page.
        Assert.StartsWith(ag.Id + "|" + ag.Name + "|11|22|5.00|", Row(a.AllPages("/admin/admin_AgentReckoning.aspx"), ag.Name));
        Assert.StartsWith(m.Id + "|" + m.Name + "|0.00|0.00|80.00|", Row(a.AllPages("/admin/admin_UserReckoning.aspx"), m.Name));
    }

    [Fact]
    public void SettlementRecordsAreListedByKind()
    {
        Agent ag = Agent.Create();
        PayShop.Insert("insert into settlement (types, userID, setQty, setMoney, remark, setDate) values (0, @p0, 3, 12.5, '扣单结算', now()), (0, @p0, 2, 7.5, '提成结算', now())", ag.Id);
        // The dd parameter narrows the list to one remark kind; both rows belong to the same
        // agent, so the kind alone decides which row shows.
        Assert.Contains("|3|12.50|扣单结算|", Row(s.Get("/admin/admin_ViewSettlementList.aspx?type=0&dd=cdjs"), ag.Name));
        Assert.Contains("|2|7.50|提成结算|", Row(s.Get("/admin/admin_ViewSettlementList.aspx?type=0&dd=tc"), ag.Name));
        Assert.Equal(2, AdminSession.Rows(s.Get("/admin/admin_ViewSettlementList.aspx?type=0"), ag.Name)); // no kind given: both
    }

    [Fact]
    public void PayoutHistoryAndPayoutTotalsAreShownPerMerchant()
    {
        Merchant m = Merchant.Create();
        PayShop.Insert("insert into ClearingRecord (types, userID, bankName, payMoney, remark, payDate) values (1, @p0, '张三', 30, 'r1', @p1), (1, @p0, '张三', 40, 'r2', @p1)", m.Id, DateTime.Now.AddDays(-1));
        string history = s.Get("/admin/admin_ClearingRecord.aspx?type=1&id=" + m.Id);
        Assert.Equal(2, AdminSession.Rows(history, m.Name));
        Assert.Contains("|30|r1|", Row(history, "r1"));
        // The payout totals add both records: 30 + 40 = 70.
        Assert.StartsWith(m.Id + "|" + m.Name + "|70|", Row(a.AllPages("/admin/admin_PayStatistics.aspx?type=1"), m.Name));
    }

    // ---- withdrawals ----

    [Fact]
    public void PendingWithdrawalIsShownAndPaidCreditingTheMerchant()
    {
        Merchant m = Merchant.Create();
        PayShop.Insert("update users set pay=10 where id=@p0", m.Id);
        long tid = PayShop.Insert("insert into tixian (userid, money, createtime, ischeck, shouxufei, actmoney) values (@p0, 100, now(), 0, 5, 95)", m.Id);
        // The pending list shows the requested 100 and the 95 left after the fee of 5.
        Assert.Contains("|100.00|95.00|", Row(a.AllPages("/admin/admin_tixian.aspx"), m.Name));

        s.Get("/admin/admin_tixian_jiesuan.aspx?tid=" + tid);
        Assert.Contains("商户：" + m.Name, s.Html);
        // 105 equals the stored paid amount of 10 plus the 95 actual amount.
        Assert.Contains("已付：105", s.Html);
        // The settlement button returns to the withdrawal list without paying.
        s.PostBack("BtnSettlement");
        Assert.EndsWith("/admin/admin_tixian.aspx", s.Url.AbsolutePath);
        s.Get("/admin/admin_tixian_jiesuan.aspx?tid=" + tid);
        s.PostBack("BtnPay");
        Assert.Equal("支付成功！", SiteClient.Alert(s.Html));
        Assert.Equal(1, Convert.ToInt32(Scalar("select ischeck from tixian where id=@p0", tid)));
        // Paying marks the request checked and the stored paid amount grows by the full 100: 10
        // becomes 110.
        Assert.Equal(110m, Convert.ToDecimal(Scalar("select pay from users where id=@p0", m.Id)));
        Assert.Null(Row(a.AllPages("/admin/admin_tixian.aspx"), m.Name));

        // paid once only: the same withdrawal posted again is refused
        s.Get("/admin/admin_tixian_jiesuan.aspx?tid=" + tid);
        // A second pay of a checked request must fail and leave the amount at 110.
        s.PostBack("BtnPay");
        Assert.Equal("支付操作失败！", SiteClient.Alert(s.Html));
        Assert.Equal(110m, Convert.ToDecimal(Scalar("select pay from users where id=@p0", m.Id)));
    }

    // ---- statistics ----

    [Fact]
    public void StatisticsCountTheOrdersPerPayTypeGameAccountAndAgent()
    {
        Agent ag = Agent.Create();
        Merchant m = ag.AddMerchant();
        ag.AddMerchant();
        // A unique pay type and game name keep this test's statistics rows apart from everything
        // else in the database.
        string type = Merchant.Unique("t"), gameName = Merchant.Unique("g");
        int gameId = (int)PayShop.Insert("insert into games (gameName, gameType, userID, createDate) values (@p0, 1, @p1, now())", gameName, m.Id);
        Order(m.Id, 1, 100, type: type, gameUser: "pa", gameId: gameId);
        Order(m.Id, 1, 60, type: type, gameUser: "pa", gameId: gameId);
        Order(m.Id, 0, 30, type: type, gameUser: "pa", gameId: gameId);

        // Only the two successes count: 2 orders, 100 + 60 = 160, and 160 × 0.8 = 128 for
        // merchants.
        Assert.Equal(type + "|2|160.00|128.00", Row(s.Get("/admin/admin_InterfaceStatistics.aspx"), type));
        string tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        Assert.Null(Row(s.PostBack("btn_Search", "txtDateBegin", tomorrow, "txtDateEnd", tomorrow), type));

        Assert.Equal(m.Id + "|" + m.Name + "|" + gameName + "|2|160.00", Row(s.Get("/admin/admin_GameStatistics.aspx"), gameName));
        Assert.Equal(m.Id + "|" + m.Name + "|pa|2|160.00", Row(s.Get("/admin/admin_GameUserStatistics.aspx"), m.Name));
        // The agent row counts its 2 merchants, both added above.
        Assert.Equal(ag.Id + "|" + ag.Name + "|代理甲|2", Row(a.AllPages("/admin/admin_AgentUserStatistics.aspx"), ag.Name));
    }

    [Fact]
    public void HourlyChartOfADayAddsTheOrdersOfEachHour()
    {
        Merchant m = Merchant.Create();
        // A day chosen at random from a range of 3000 days, so repeated runs rarely add to the
        // same day's chart.
        DateTime day = new DateTime(2012, 1, 1).AddDays(new Random().Next(3000));
        s.Get("/admin/admin_OrderStatistics.aspx");
        string html = s.PostBack("btn_Search", "txtStartDate", day.ToString("yyyy-MM-dd"));
        // The series are read before inserting, so the checks hold even if other runs left orders
        // on that day.
        List<decimal> before = AdminSession.Series(html, "订单金额"), userBefore = AdminSession.Series(html, "商户金额");
        Order(m.Id, 1, 100, day.AddHours(10).AddMinutes(30));
        Order(m.Id, 1, 20, day.AddHours(10).AddMinutes(50));
        Order(m.Id, 1, 7, day.AddHours(23));
        html = s.PostBack("btn_Search", "txtStartDate", day.ToString("yyyy-MM-dd"));
        List<decimal> after = AdminSession.Series(html, "订单金额");
        Assert.Equal(24, after.Count);
        // The 10:30 and 10:50 orders both fall in slot 10: 100 + 20 = 120; the 23:00 order adds 7
        // to slot 23, and slot 9 stays as it was.
        Assert.Equal(before[10] + 120, after[10]);
        Assert.Equal(before[23] + 7, after[23]);
        Assert.Equal(before[9], after[9]);
        // The merchant series rises by 120 × 0.8 = 96 in slot 10.
        Assert.Equal(userBefore[10] + 96, AdminSession.Series(html, "商户金额")[10]);
    }

    [Fact]
    public void DailyChartOfAMonthAddsTheSuccessfulOrdersOfEachDay()
    {
        Merchant m = Merchant.Create();
        Random r = new Random();
        // The year is one of the ten offered from the first listed year, and days gives the length
        // of the chart.
        int year = 2009 + r.Next(10), month = 1 + r.Next(12), days = DateTime.DaysInMonth(year, month);
        Assert.Contains("> 2009年 </option>", s.Get("/admin/admin_TimeStatistics.aspx"));
        string html = s.PostBack("btn_Search", "ddlYear", year.ToString(), "ddlMonth", month.ToString());
        List<decimal> before = AdminSession.Series(html, "订单金额"), sysBefore = AdminSession.Series(html, "平台利润");
        Order(m.Id, 1, 100, new DateTime(year, month, 3, 12, 0, 0));
        // Orders on the 3rd and on the last day test the first and last day slots; the failed 999
        // on the 3rd must not count.
        Order(m.Id, 1, 50, new DateTime(year, month, days, 23, 0, 0));
        Order(m.Id, 0, 999, new DateTime(year, month, 3, 13, 0, 0));
        html = s.PostBack("btn_Search", "ddlYear", year.ToString(), "ddlMonth", month.ToString());
        List<decimal> after = AdminSession.Series(html, "订单金额");
        Assert.Equal(days, after.Count);
        Assert.Equal(before[2] + 100, after[2]);
        Assert.Equal(before[days - 1] + 50, after[days - 1]);
        // The platform series rises by 10% of the 100 success on the 3rd, at index 2.
        Assert.Equal(sysBefore[2] + 10, AdminSession.Series(html, "平台利润")[2]);
        Assert.Contains("subCaption='" + year + "年" + month + "月'", WebUtility.HtmlDecode(html));
    }
}

// admin_bfyb's socket branch: a GamePay partition (types 1 and 2) gets the GM re-send message.
public class AdminResendTests : IClassFixture<GamePayFixture>, IClassFixture<AdminSession>
{
    readonly GamePayFixture f;
    readonly SiteClient s;

    public AdminResendTests(GamePayFixture fixture, AdminSession session)
    {
        f = fixture;
        s = session.Site;
    }

    [Fact]
    public void ResendToAGamePayPartitionOfTypeTwoReachesGamePay()
    {
        // A type-2 game points at the fixture's accepting endpoint, using the fixture's merchant,
        // game path and template.
        int gameId = Db.Id("insert into games(gameName,gameType,userID,host,port,gamePath,TempletID,createDate,yuanbao,version) values('二区',2,@a,'127.0.0.1',@b,@c,@d,now(),100,1)", f.UserId, f.On.Port, f.GamePath, f.TempletId);
        string player = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
        s.Get("/admin/admin_bfyb.aspx");
        Assert.Equal("补发成功", AdminSession.Message(s.PostBack("btn_Submit", "txtID", gameId.ToString(), "txtGameUser", player, "txtMoney", "10")));
        // The re-send is seen by waiting for the amount's file under the game path to contain the
        // player name.
        Assert.Contains(player, f.On.WaitFor(@"QuestDiary\HF元宝\10.txt", player));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select state from YbState where gameID=@a and gameUser=@b and type='管理员补发'", gameId, player)));
    }

    [Fact]
    public void ResendRefusedByGamePayIsReportedAndLoggedAsFailed()
    {
        // A type-1 game points at the fixture endpoint that refuses the re-send, which must be
        // reported and logged as failed.
        int gameId = Db.Id("insert into games(gameName,gameType,userID,host,port,gamePath,TempletID,createDate,yuanbao,version) values('一区',1,@a,'127.0.0.1',@b,@c,@d,now(),100,1)", f.UserId, f.NoBf.Port, f.GamePath, f.TempletId);
        string player = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
        s.Get("/admin/admin_bfyb.aspx");
        Assert.Equal("补发失败", AdminSession.Message(s.PostBack("btn_Submit", "txtID", gameId.ToString(), "txtGameUser", player, "txtMoney", "10")));
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select state from YbState where gameID=@a and gameUser=@b", gameId, player)));

        // no GamePay listening, or a name it is not sent: reported and logged as failed
        int closed = Db.Id("insert into games(gameName,gameType,userID,host,port,gamePath,TempletID,createDate,yuanbao,version) values('三区',1,@a,'127.0.0.1',@b,@c,@d,now(),100,1)", f.UserId, GamePayFixture.FreePort(), f.GamePath, f.TempletId);
        foreach (string name in new[] { player, player + ".x" })
        {
            s.Get("/admin/admin_bfyb.aspx");
            Assert.Equal("补发失败", AdminSession.Message(s.PostBack("btn_Submit", "txtID", closed.ToString(), "txtGameUser", name, "txtMoney", "10")));
            // Each failed attempt is still logged, with state 0.
            Assert.Equal("0", Convert.ToString(Db.Scalar("select state from YbState where gameID=@a and gameUser=@b", closed, name)));
        }
    }
}
