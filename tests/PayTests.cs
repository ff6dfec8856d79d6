/*
 * Exercises the player pay pages over HTTP against the running site. PayShop inserts a fresh
 * merchant, group, template and server straight into MySQL and provides query helpers that the
 * merchant tests also use. PayBrowser keeps cookies, leaves redirects unfollowed so tests can read
 * Status and Location, and posts forms back with their hidden __ fields. Tests walk a page chain,
 * either Voucher then Cz or the payment centre then a gateway, read the order number from a
 * redirect or a hidden input, and check the orders row. Card tests reroute a payList row for one
 * step and read what the gateway test server received.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Xunit;

// A merchant, group, template and server that a pay test inserts itself.
public class PayShop
{
    /// <summary>
    /// Every helper opens its own connection from this string.
    /// </summary>
    public const string Conn = "Server=127.0.0.1;Port=3306;Database=gamepay;Uid=gamepay;Pwd=gamepay;SslMode=Disabled;CharSet=utf8mb4";
    /// <summary>
    /// Filled in by Create from the ids the inserts return.
    /// </summary>
    public int UserId, GroupId, TemplateId, GameId;
    public string GameName;

    public static DataTable Query(string sql, params object[] args)
    {
        using (MySqlConnection c = new MySqlConnection(Conn))
        using (MySqlCommand cmd = new MySqlCommand(sql, c))
        {
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
            DataTable t = new DataTable();
            new MySqlDataAdapter(cmd).Fill(t);
            return t;
        }
    }

    /// <summary>
    /// Runs one statement and returns LastInsertedId. Routed also uses it for updates, where the
    /// return value is ignored.
    /// </summary>
    public static long Insert(string sql, params object[] args)
    {
        using (MySqlConnection c = new MySqlConnection(Conn))
        using (MySqlCommand cmd = new MySqlCommand(sql, c))
        {
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
            c.Open();
            cmd.ExecuteNonQuery();
            return cmd.LastInsertedId;
        }
    }

    /// <summary>
    /// Returns null when no order has that number.
    /// </summary>
    public static DataRow Order(string orderNo)
    {
        DataTable t = Query("select * from orders where orderNo=@p0", orderNo);
        return t.Rows.Count == 0 ? null : t.Rows[0];
    }

    // bank bonus wyzf 10%, Alipay 5%, cards none; 10 currency units per yuan
    public static PayShop Create()
    {
        PayShop s = new PayShop();
        // An eight-character tag from a new GUID keeps the user, group, template and server names
        // distinct across runs.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        s.UserId = (int)Insert("insert into users (userName, password, state, parentId, regTime) values (@p0, 'pw', 1, 0, now())", "pay" + tag);
        s.GroupId = (int)Insert("insert into `groups` (userID, groupName) values (@p0, @p1)", s.UserId, "g" + tag);
        s.TemplateId = (int)Insert("insert into Template (UserId, TemplateName, gametype, GameName, CurrencyName, RechargeProportion, PresentationType, wyzf, zfb, cft, szxqgk, addtime) values (@p0, @p1, 1, 'game', '元宝', 10, 1, '10', '5', '', '', '')", s.UserId, "t" + tag);
        s.GameName = "srv" + tag;
        // groupid is written in the site's comma-wrapped list form, ",id,".
        s.GameId = (int)Insert("insert into games (gameName, gameType, version, groupid, userID, sort, host, port, gameKEY, Currency, yuanbao, gamePath, createDate, TempletID) values (@p0, 1, 0, @p1, @p2, 0, '127.0.0.1', 1, 'KEY', '元宝', 10, 'C:\\game', now(), @p3)",
            s.GameName, "," + s.GroupId + ",", s.UserId, s.TemplateId);
        return s;
    }

    // SystemComm.Encry.Encrypt of the site's own assembly, as the merchant pages build the links
    public static string Encry(string text, string key)
    {
        // Climbs one directory at a time from the test's base directory until the site's built
        // assembly is found, then calls its static Encrypt by reflection.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "SystemWeb/web/bin/SystemWeb.dll"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        Type t = System.Reflection.Assembly.LoadFrom(Path.Combine(dir, "SystemWeb/web/bin/SystemWeb.dll")).GetType("SystemComm.Encry");
        return (string)t.GetMethod("Encrypt").Invoke(null, new object[] { text, key });
    }

    public string CenterUrl
    {
        // The encrypted id is URL-encoded so it reaches the page unchanged through the query
        // string.
        get { return "payment/template_4/center.aspx?gameid=" + WebUtility.UrlEncode(Encry(GameId.ToString(), "CHANGEME")); }
    }
}

// A browser on the site: cookies, no automatic redirects, postback with the page's hidden fields.
public class PayBrowser
{
    /// <summary>
    /// Paths that don't start with "http" are appended to this base, so they are written without a
    /// leading slash.
    /// </summary>
    public static readonly string Site = Environment.GetEnvironmentVariable("PAY_SITE") ?? "http://127.0.0.1:8080/";
    readonly CookieContainer cookies = new CookieContainer();
    /// <summary>
    /// Hold the last response; PostBack reads its hidden fields from Body.
    /// </summary>
    public string Body, Location;
    public int Status;

    public string Get(string path)
    {
        return Send((HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : Site + path), null);
    }

    public string Post(string path, IDictionary<string, string> fields)
    {
        StringBuilder sb = new StringBuilder();
        // Each pair is form-encoded, and the body ends with a trailing "&".
        foreach (KeyValuePair<string, string> f in fields) sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value)).Append('&');
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : Site + path);
        req.Method = "POST";
        req.ContentType = "application/x-www-form-urlencoded";
        return Send(req, Encoding.UTF8.GetBytes(sb.ToString()));
    }

    // posts the form of the page just fetched back to it, with its hidden fields and the given values
    public string PostBack(string path, IDictionary<string, string> values)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        // Only hidden inputs named with two underscores and capital letters, such as __VIEWSTATE,
        // are carried over. The pattern expects type, then name, then value within the tag.
        foreach (Match m in Regex.Matches(Body, "<input[^>]*type=\"hidden\"[^>]*name=\"(__[A-Z]+)\"[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase))
            fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        // Given values are applied last and override any hidden field of the same name.
        foreach (KeyValuePair<string, string> v in values) fields[v.Key] = v.Value;
        return Post(path, fields);
    }

    string Send(HttpWebRequest req, byte[] body)
    {
        req.CookieContainer = cookies;
        // A 302 must come back as-is so tests can check Status and the Location target.
        req.AllowAutoRedirect = false;
        if (body != null)
            using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
        HttpWebResponse resp;
        try { resp = (HttpWebResponse)req.GetResponse(); }
        catch (WebException ex) when (ex.Response != null) { resp = (HttpWebResponse)ex.Response; }
        using (resp)
        using (StreamReader r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
        {
            Status = (int)resp.StatusCode;
            // Location is URL-decoded, so tests compare decoded text; it is empty when the header
            // is absent.
            Location = WebUtility.UrlDecode(resp.Headers["Location"] ?? "");
            Body = r.ReadToEnd();
            return Body;
        }
    }

    public static Dictionary<string, string> Fields(params string[] kv)
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        // Expects alternating names and values, so the count must be even.
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    public static string Param(string url, string name)
    {
        // The value stops at "&", a quote or an apostrophe, so this works on a Location header or
        // on a URL inside HTML. It returns the raw value, or null when the parameter is absent.
        Match m = Regex.Match(url, "[?&]" + name + "=([^&'\"]*)");
        return m.Success ? m.Groups[1].Value : null;
    }

    public static string Hidden(string html, string name)
    {
        // Matches the single-quoted name form of the gateway forms, with the value single-quoted,
        // double-quoted or bare; for example name='p2_Order' value=123> gives 123. Returns null
        // when absent.
        Match m = Regex.Match(html, "name='" + name + "' value=['\"]?([^'\">]*)");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }
}

// Issue 10: the player pay pages, through HTTP against the running site.
public class PayTests
{
    static Dictionary<string, string> F(params string[] kv) { return PayBrowser.Fields(kv); }

    [Fact]
    public void AdSnippetLinksTheServerListAndTheFloatScript()
    {
        PayBrowser b = new PayBrowser();
        string js = b.Get("Pay/Code.aspx?id=1&uid=77");
        // The uid in the request, not the id, must appear in the server-list link.
        Assert.Contains("href='http://127.0.0.1:8080/pay/?id=77'", js);
        // The closing tag is split as "</scr" + "ipt>" so writing it from script doesn't end the
        // enclosing script element.
        Assert.Contains("src='http://127.0.0.1:8080/pay/ScriptCode.aspx'></scr\" + \"ipt>", js);
        // The image the snippet references must load with status 200.
        b.Get(Regex.Match(js, "img src='([^']*)'").Groups[1].Value);
        Assert.Equal(200, b.Status);
        Assert.Contains("function changePos()", b.Get("Pay/ScriptCode.aspx"));
    }

    [Fact]
    public void ServerListShowsTheServersSharedUnderTheKey()
    {
        PayShop s = PayShop.Create();
        // The server list is keyed by the group id, and it must link each server to its Voucher
        // page.
        string html = new PayBrowser().Get("pay/?id=" + s.GroupId);
        Assert.Contains("Voucher.aspx?gameID=" + s.GameId + "\">" + s.GameName, html);
    }

    [Fact]
    public void VoucherRefusesMismatchedAccountsAndSendsCardsToCz()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string url = "Pay/Voucher.aspx?gameID=" + s.GameId;
        Assert.Contains("value=5 />", b.Get(url));
        // Account and confirmation differ, so the page must stay with an error instead of
        // redirecting.
        b.PostBack(url, F("txtUserID", "player1", "txtConfirm", "player2", "txtQQ", "", "myradiogroup", "5", "btnSubmit", "下一步"));
        Assert.Contains("游戏帐号和确认游戏帐号不相同", b.Body);
        b.Get(url);
        b.PostBack(url, F("txtUserID", "player1", "txtConfirm", "player1", "txtQQ", "123", "myradiogroup", "5", "btnSubmit", "下一步"));
        Assert.Equal(302, b.Status);
        Assert.EndsWith("/Pay/Cz.aspx", b.Location);
        // Pay type 8 must go to the bank page, and 6 must go to the mobile page carrying the game
        // and account in its query.
        foreach (string[] c in new[] { new[] { "8", "/Pay/BankCz.aspx" }, new[] { "6", "/Pay/MobileInter.aspx?gameID=" + s.GameId + "&user=player1" } })
        {
            b.Get(url);
            b.PostBack(url, F("txtUserID", "player1", "txtConfirm", "player1", "txtQQ", "123", "myradiogroup", c[0], "btnSubmit", "下一步"));
            Assert.EndsWith(c[1], b.Location);
        }
    }

    // Voucher then Cz: returns the order number the card page filed
    public static string CardOrder(PayShop s, PayBrowser b, string cardNo, string payType = "5", string money = "50", string pass = null)
    {
        string url = "Pay/Voucher.aspx?gameID=" + s.GameId;
        b.Get(url);
        b.PostBack(url, F("txtUserID", "player1", "txtConfirm", "player1", "txtQQ", "123", "myradiogroup", payType, "btnSubmit", "下一步"));
        Assert.Contains("<option value=\"" + money + "\">" + money + "</option>", b.Get("Pay/Cz.aspx"));
        b.PostBack("Pay/Cz.aspx", F("dropMoney", money, "txtCardNo", cardNo, "txtPass", pass ?? "pw" + cardNo, "btnSubmit", "提交"));
        return PayBrowser.Hidden(b.Body, "p2_Order");
    }

    // a step with a card channel routed to another gateway (the seed routes them all to ralvaTec)
    static void Routed(int payList, string gateway, Action step)
    {
        // Points the payList row at another gateway through its parent column, and restores it in
        // finally even when the step throws.
        PayShop.Insert("update payList set parent=@p0 where id=@p1", gateway, payList);
        try { step(); }
        finally { PayShop.Insert("update payList set parent='ralvaTec' where id=@p0", payList); }
    }

    // the gateway stand-in: its answer to the asks that hold match, and the last such ask
    static void Reply(string match, string reply) { GatewayTests.GatewayServer("/__set", "match=" + WebUtility.UrlEncode(match) + "&reply=" + WebUtility.UrlEncode(reply)); }
    /// <summary>
    /// match selects the recorded ask by a substring, here the card number.
    /// </summary>
    static string LastAsk(string match) { return new WebClient().DownloadString("http://127.0.0.1:8099/__last?match=" + WebUtility.UrlEncode(match)); }

    // the card page's server-to-server gateways: a password with a plus sign arrives as typed, a four-digit
    // amount is sent, and each gateway's answer (short, unsigned or "OK$number") reaches Result.aspx
    [Fact]
    public void CardPageSubmitsTheCardAsTypedAndShowsEachGatewaysAnswer()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string card = "z" + Guid.NewGuid().ToString("N").Substring(0, 8);   // the stand-in keeps its replies: cards of their own
        Routed(5, "15173", () => CardOrder(s, b, card + "a", pass: "p+1"));
        // The recorded ask must contain the password with a literal "+", neither turned into a
        // space nor left percent-encoded.
        Assert.Contains("&ka_password1=p+1&", LastAsk(card + "a"));
        Reply(card + "b", "5");
        Routed(15, "kuaibao", () => CardOrder(s, b, card + "b", "15", "50", "p+1"));
        Assert.Contains("&pwd=p+1&", LastAsk(card + "b"));
        Assert.Contains("卡已提交", b.Get("Pay/Result.aspx"));
        Routed(5, "70card", () => CardOrder(s, b, card + "c", pass: "p+1"));
        Assert.Contains("&cardpwd=p+1&", LastAsk(card + "c"));
        // No reply is set for this card, and the answer it gets must surface on Result.aspx as a
        // data-validation failure.
        Assert.Contains("提交失败：数据验证错误", b.Get("Pay/Result.aspx"));
        Routed(5, "ykpay", () => CardOrder(s, b, card + "d", pass: "p+1"));
        Assert.Contains("&cardpwd=p+1&", LastAsk(card + "d"));
        Reply(card + "e", "<r><item name='state' value='1'/></r>");
        // Pay type 8 with 1000 checks that a four-digit amount reaches the gateway inside the face
        // code.
        Routed(8, "51Card", () => CardOrder(s, b, card + "e", "8", "1000"));
        Assert.Contains("&faceno=jwykt1000&", LastAsk(card + "e"));
        Assert.Contains("卡已提交", b.Get("Pay/Result.aspx"));
        Reply(card + "f", "OK$1");
        Routed(8, "cardla", () => CardOrder(s, b, card + "f", "8", "1000"));
        Assert.Contains("&noticeUrl=http://127.0.0.1:8080/Pay/cardla/Receive.aspx&", LastAsk(card + "f"));
        Assert.Contains("卡已提交", b.Get("Pay/Result.aspx"));
    }

    [Fact]
    public void CardPageFilesAnUnpaidOrderAndPostsTheCardToTheGateway()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string orderNo = CardOrder(s, b, "C" + s.GameId);
        // The card form posts to the card gateway page that the seeded routing for payList 5
        // selects.
        Assert.Contains("action='../pay/RalvaTec/card/AnnulCard.aspx'", b.Body);
        DataRow o = PayShop.Order(orderNo);
        Assert.Equal(0, Convert.ToInt32(o["status"]));
        Assert.Equal(50m, Convert.ToDecimal(o["price"]));
        Assert.Equal(40m, Convert.ToDecimal(o["userPrice"]));   // payList 5: percentage 80
        Assert.Equal(s.UserId, Convert.ToInt32(o["userID"]));
        Assert.Equal("神州行全国卡", o["type"]);
        // DisposeEvent must answer "false" while the order is still unpaid.
        Assert.Equal("false", b.Get("Pay/DisposeEvent.aspx?orderNo=" + orderNo));
    }

    [Fact]
    public void CentreListsChannelsWithTheTemplatesBonusAndTheFaceValues()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string html = b.Get(s.CenterUrl);
        Assert.Contains(s.GameName, html);
        // "1元=10" comes from the template's RechargeProportion of 10, and the bank line also shows
        // the bonus of 10 from wyzf.
        Assert.Contains("pick('2')\" />支付宝</label> 1元=10", html);
        Assert.Contains("网银支付</label> 1元=10元宝<ul>10</ul>", html);
        // val=12 selects a channel whose face values must be listed as options.
        Assert.Contains("<option value=\"15\">15</option><option value=\"30\">30</option>", b.Get("payment/template_4/m_list.ajax.aspx?val=12"));
        // The group page, opened with an encrypted group id, must link to the centre page of its
        // server.
        Assert.Contains("center.aspx?gameid=", b.Get("payment/template_4/group.aspx?gid=" + WebUtility.UrlEncode(PayShop.Encry(s.GroupId.ToString(), "YOUR_KEY"))));
    }

    // the payment centre's bank payment: order with currency and bonus, then the configured bank gateway
    public static string CentreBankOrder(PayShop s, PayBrowser b, int money)
    {
        b.Get(s.CenterUrl);
        // An image submit identifies itself by posting its .x and .y coordinates, so both are
        // sent.
        b.PostBack(s.CenterUrl, F("passport", "player1", "sureport", "player1", "qq", "", "banktype", "a", "czmoney", money.ToString(), "ImageButton1.x", "1", "ImageButton1.y", "1"));
        Assert.Equal(302, b.Status);
        return PayBrowser.Param(b.Location, "billNo");
    }

    [Fact]
    public void CentreBankPaymentWritesTheOrderAndGoesToTheBankGateway()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string orderNo = CentreBankOrder(s, b, 100);
        // The redirect must carry the order number and the amount of 100 to the bank page.
        Assert.Contains("/pay/RalvaTec/bank/idx.aspx?billNo=" + orderNo + "&money=100&Order=", b.Location);
        DataRow o = PayShop.Order(orderNo);
        Assert.Equal(0, Convert.ToInt32(o["status"]));
        Assert.Equal("网银支付", o["type"]);
        Assert.Equal(1001, Convert.ToInt32(o["ybCount"]));          // 10 x 100 + 10 x 10%, as the code adds the bonus
        Assert.Equal(110m, Convert.ToDecimal(o["totoalprice"]));    // 100 + 10%
    }

    [Fact]
    public void CentreAlipayAndTenpayPaymentsGoToTheirGateways()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        b.Get(s.CenterUrl);
        // paylisttype 2 and 3 share the second image button and are told apart by the redirect
        // target and the order type.
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "2", "tczmoney", "20", "ImageButton2.x", "1", "ImageButton2.y", "1"));
        Assert.Contains("/Pay/721k/send.aspx?billNo=", b.Location);
        DataRow o = PayShop.Order(PayBrowser.Param(b.Location, "billNo"));
        Assert.Equal("支付宝", o["type"]);
        Assert.Equal(200, Convert.ToInt32(o["ybCount"]));   // 10 x 20 + 10 x 5% rounds to 200
        b.Get(s.CenterUrl);
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "3", "tczmoney", "20", "ImageButton2.x", "1", "ImageButton2.y", "1"));
        Assert.Contains("/Pay/721k/md5_pay.aspx?billNo=", b.Location);
        Assert.Equal("财付通", PayShop.Order(PayBrowser.Param(b.Location, "billNo"))["type"]);
    }

    [Fact]
    public void CentreCardPaymentWritesOneOrderPerCard()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        b.Get(s.CenterUrl);
        // Two cards are posted as aligned comma lists of numbers, passwords and amounts.
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "5", "dpdcardnum", "2",
            "cardnumber", "N" + s.GameId + ",M" + s.GameId, "txtcardpass", "P1,P2", "mlist", "30,50", "ImageButton3.x", "1", "ImageButton3.y", "1"));
        // Order numbers are rendered bare, while card numbers are double-quoted, hence the two
        // different patterns.
        MatchCollection orders = Regex.Matches(b.Body, "name='p2_Order' value=([^>]*)>"), cards = Regex.Matches(b.Body, "name='pa8_cardNo' value=\"([^\"]*)");
        Assert.Equal(2, orders.Count);
        for (int i = 0; i < 2; i++)
        {
            DataRow o = PayShop.Order(orders[i].Groups[1].Value);   // each card under its own order
            Assert.Equal(i == 0 ? 30m : 50m, Convert.ToDecimal(o["price"]));
            Assert.Equal(cards[i].Groups[1].Value, o["sendCode"]);
            // Each card's form must target a frame named after its order, so the submissions don't
            // replace one another.
            Assert.Contains("<iframe name='card" + orders[i].Groups[1].Value + "'", b.Body);   // each card submitted in its own frame
            Assert.Contains("target='card" + orders[i].Groups[1].Value + "'", b.Body);
        }
    }

    // several cards: as many as typed, whatever the count chosen; refused when a password or amount is missing;
    // the cardla gateway gets the notice address and its "OK$number" counts as accepted
    [Fact]
    public void CardFormsTakeEachTypedCardUnderItsOwnOrder()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        // a is random so its gateway replies stay separate from other runs; c is tied to this
        // game's id.
        string a = "Y" + Guid.NewGuid().ToString("N").Substring(0, 8), c = "X" + s.GameId;
        b.Get(s.CenterUrl);
        // dpdcardnum says 3 but only two cards are typed, and exactly two orders must be filed.
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "5", "dpdcardnum", "3",
            "cardnumber", a + "1," + a + "2", "txtcardpass", "P1,P2", "mlist", "30,50", "ImageButton3.x", "1", "ImageButton3.y", "1"));
        Assert.Equal(2, Regex.Matches(b.Body, "name='p2_Order'").Count);
        b.Get(s.CenterUrl);
        // One password for two cards must be refused.
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "5", "dpdcardnum", "2",
            "cardnumber", c + "1," + c + "2", "txtcardpass", "P1", "mlist", "30,50", "ImageButton3.x", "1", "ImageButton3.y", "1"));
        Assert.Contains("卡号、卡密与金额的张数不一致", b.Body);
        string t1 = "payment/template_1/comCard.aspx";
        b.Post(t1, F("gmsvrid", s.GameId.ToString(), "gmname", "p1", "gmsvrname", s.GameName, "gmpway", "5", "serRate", "10", "money", "30,50",
            "qqnum", "1", "channelid", "5", "cardno", c + "3," + c + "4", "cardpwd", "pw"));
        Assert.Contains("卡号、卡密与金额的张数不一致", b.Body);
        // The prefix c covers the cards of both refused submissions, c1 to c4, and none of them
        // may leave an order.
        Assert.Equal(0, PayShop.Query("select * from orders where sendCode like @p0", c + "%").Rows.Count);
        // The template_1 card form with matching lists must file one order per card, at 30 and 50.
        b.Post(t1, F("gmsvrid", s.GameId.ToString(), "gmname", "p1", "gmsvrname", s.GameName, "gmpway", "5", "serRate", "10", "money", "30,50",
            "qqnum", "1", "channelid", "5", "cardno", c + "5," + c + "6", "cardpwd", "p5,p6"));
        MatchCollection orders = Regex.Matches(b.Body, "name='p2_Order' value=([^>]*)>");
        Assert.Equal(2, orders.Count);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(i == 0 ? 30m : 50m, Convert.ToDecimal(PayShop.Order(orders[i].Groups[1].Value)["price"]));
            Assert.Contains("target='card" + orders[i].Groups[1].Value + "'", b.Body);
        }
        Reply(a + "7", "OK$1");
        Routed(5, "cardla", () =>
        {
            b.Get(s.CenterUrl);
            b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "5", "dpdcardnum", "1",
                "cardnumber", a + "7", "txtcardpass", "P7", "mlist", "30", "ImageButton3.x", "1", "ImageButton3.y", "1"));
        });
        Assert.Contains("&noticeUrl=http://127.0.0.1:8080/Pay/cardla/Receive.aspx&", LastAsk(a + "7"));
        // The result page must not show the gateway's raw "OK$1" answer.
        Assert.DoesNotContain("OK$1", b.Get("payment/template_4/Result.aspx"));
    }

    [Fact]
    public void TemplateOneFormsFileBankAndCardOrders()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        b.Post("payment/template_1/idx.aspx", F("gmsvrid", s.GameId.ToString(), "gmname", "p1", "qqnum", "1", "bank", "a", "money", "100"));
        Assert.Contains("/pay/RalvaTec/bank/idx.aspx?billNo=", b.Location);
        // A template_1 bank order is filed with status -1, unlike the centre's bank order, which
        // is filed with status 0.
        Assert.Equal(-1, Convert.ToInt32(PayShop.Order(PayBrowser.Param(b.Location, "billNo"))["status"]));
        b.Post("payment/template_1/comCard.aspx", F("gmsvrid", s.GameId.ToString(), "gmname", "p1", "gmsvrname", s.GameName, "gmpway", "5",
            "serRate", "10", "money", "50", "qqnum", "1", "channelid", "5", "cardno", "T" + s.GameId, "cardpwd", "pw"));
        // The action climbs two levels because this page lives under payment/template_1.
        Assert.Contains("action='../../pay/RalvaTec/card/AnnulCard.aspx'", b.Body);
        string orderNo = PayBrowser.Hidden(b.Body, "p2_Order");
        Assert.Equal(50m, Convert.ToDecimal(PayShop.Order(orderNo)["price"]));
    }
}
