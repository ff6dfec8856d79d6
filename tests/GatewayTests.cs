/*
 * Exercises the payment site's gateway pages end to end, with the tests acting as each gateway.
 * Most tests create an order through the PayTests helpers and check the signature that the send
 * page puts on the outgoing request against one computed here. The keys come from the interface
 * rows written by the static constructor, or from the web.config key that Hmac reads. The tests
 * then call the notify or return page. A bad sign, a wrong amount or an unconfirmed notification
 * must leave the order at status 0, a correctly signed call must pay it, and Paid checks the
 * result. A local HTTP server is given replies through GatewayServer and read back through its
 * /__last path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Xunit;

// Issue 11: the gateway send and notify/return pages. The test plays the gateway: it signs the notification
// itself with the key in the interface table (or, for the RalvaTec SDK, the key in web.config).
// The orders are filed on the partition of the GamePay the fixture starts, so each paid one is delivered.
public class GatewayTests : IClassFixture<GamePayFixture>
{
    /// <summary>
    /// Passes its alternating name and value arguments to PayBrowser.Fields, which keeps the
    /// PostBack calls short.
    /// </summary>
    static Dictionary<string, string> F(params string[] kv) { return PayBrowser.Fields(kv); }

    readonly int gameId;
    /// <summary>
    /// Builds a fresh PayShop on every read, carrying the fixture's GameId so that each order is
    /// filed on that game's partition.
    /// </summary>
    PayShop Shop { get { return new PayShop { GameId = gameId }; } }

    public GatewayTests(GamePayFixture fixture)
    {
        gameId = fixture.GameId;
    }

    /// <summary>
    /// Runs once, before any test of this class, and writes the merchant ids and keys that every
    /// expected signature below is computed from.
    /// </summary>
    static GatewayTests()
    {
        PayShop.Insert("update interface set customerID='10001', sKey='k2' where id=2");
        PayShop.Insert("update interface set customerID='b3', sKey='k3' where id=3");
        PayShop.Insert("update interface set userName='seller@example.com', customerID='2088000000000001', sKey='k6' where id=6");
        // Row n gets customerID "m"+n and sKey "k"+n; for example, row 13 gets m13 and k13, which
        // the IPS test expects in its form. Row 14 is written by Kbpay and row 11 by the next
        // line.
        for (int id = 7; id <= 16; id++)
            if (id != 14 && id != 11) PayShop.Insert("update interface set customerID=@p0, sKey=@p1 where id=@p2", "m" + id, "k" + id, id);
        PayShop.Insert("update interface set customerID='m11' where id=11");   // 19pay cards keep the seed's key
    }

    /// <summary>
    /// Hashes the string's bytes in the given code page and returns 32 lowercase hex digits,
    /// because "x2" pads each byte to two characters. Several gateways compare the uppercase form,
    /// so callers apply ToUpper where needed.
    /// </summary>
    internal static string Md5(string s, string charset = "utf-8")
    {
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(Encoding.GetEncoding(charset).GetBytes(s)).Select(x => x.ToString("x2")));
    }

    /// <summary>
    /// Computes HMAC-MD5 keyed with the UTF-8 bytes of the RalvaTecKey setting, as lowercase hex.
    /// The same key signs both the checked requests and the simulated callbacks.
    /// </summary>
    internal static string Hmac(string s)
    {
        using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(Setting("RalvaTecKey"))))
            return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(x => x.ToString("x2")));
    }

    // an appSettings value of the site's web.config
    static string Setting(string key)
    {
        // Climbs from the test binaries towards the root until a folder holds the site's
        // web.config, and reloads that file on every call.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "SystemWeb/web/web.config"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(dir, "SystemWeb/web/web.config"));
        XmlElement e = (XmlElement)doc.SelectSingleNode("//appSettings/add[@key='" + key + "']");
        // An absent key yields an empty string rather than an exception, so a missing setting
        // shows up as a failed comparison.
        return e == null ? "" : e.GetAttribute("value");
    }

    // kbpay's row, set where used: the administrator's interface page edits it too
    static void Kbpay() { PayShop.Insert("update interface set customerID='kb1', sKey='k14' where id=14"); }

    /// <summary>
    /// Reads the order's status column, where 0 means unpaid and 1 means paid, as the assertions
    /// below rely on.
    /// </summary>
    internal static int Status(string orderNo) { return Convert.ToInt32(PayShop.Order(orderNo)["status"]); }

    // paid, delivered to GamePay and logged in YbState once
    internal static void Paid(string orderNo)
    {
        Assert.Equal(1, Status(orderNo));
        Assert.Equal(1, Convert.ToInt32(PayShop.Order(orderNo)["clientstate"]));
        // Counting exactly one YbState row with state 1 is what catches a repeated callback
        // logging the payment twice.
        Assert.Equal(1, Convert.ToInt32(PayShop.Query("select count(*) from YbState where orderNo=@p0 and state=1", orderNo).Rows[0][0]));
    }

    /// <summary>
    /// Posts a form-encoded body to the local gateway server and returns its reply. The tests use
    /// the /__set path with match and reply fields to decide how that server answers requests
    /// containing the match text.
    /// </summary>
    internal static string GatewayServer(string path, string body)
    {
        using (WebClient c = new WebClient())
        {
            c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return c.UploadString("http://127.0.0.1:8099" + path, body);
        }
    }

    [Fact]
    public void RalvaTecBankSignsTheRequestAndItsSignedCallbackPaysTheOrder()
    {
        PayShop s = Shop;
        PayBrowser b = new PayBrowser();
        // Creates a bank order of 100 through the centre page and leaves the browser at the
        // redirect towards the bank page.
        string orderNo = GatewayTestsOrder(s, b);
        // The redirect is relative ("../../"), so stripping that prefix makes it a path the
        // PayBrowser can request.
        string page = b.Get(b.Location.Replace("../../", ""));
        string url = WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(page, "id=\"buy\" href=\"([^\"]*)\"").Groups[1].Value);
        Assert.Equal("ICBC-NET-B2C", PayBrowser.Param(url, "pd_FrpId"));
        // The expected hmac joins, with no separators, "Buy", the merchant id, the order number,
        // amount 100, currency CNY, three product fields, the decoded return URL, "0", the bank
        // code and "1".
        Assert.Equal(Hmac("Buy" + Setting("RalvaTecMerId") + orderNo + "100CNYGamePayGamePayGamePay" + WebUtility.UrlDecode(PayBrowser.Param(url, "p8_Url")) + "0ICBC-NET-B2C1"), PayBrowser.Param(url, "hmac"));
        // The Order token is valid for money=1, since it is built the same way from orderNo+"1"
        // (10 characters from index 5 of the hash). The refusal can therefore only come from the
        // amount not matching the order.
        page = b.Get("pay/RalvaTec/bank/idx.aspx?billNo=" + orderNo + "&money=1&Order=" + Md5(orderNo + "1").Substring(5, 10) + "&banktype=a");
        Assert.Contains("订单金额不符", page);      // not the order's price: no link to the bank
        Assert.DoesNotContain("id=\"buy\"", page);

        string[] v = { "10001", "Buy", "1", "T1", "90", "RMB", "GamePay", orderNo, "", "", "1", "20240101" };
        // string.Format receives the string array as its argument array, so v[0]..v[11] fill
        // {0}..{11}. The hmac is built over the same values joined with nothing between them; the
        // empty fields add nothing.
        string q = "p1_MerId={0}&r0_Cmd={1}&r1_Code={2}&r2_TrxId={3}&r3_Amt={4}&r4_Cur={5}&r5_Pid={6}&r6_Order={7}&r7_Uid={8}&r8_MP={9}&r9_BType={10}&rp_PayDate={11}&hmac=";
        // Amount 90 against a 100 order is correctly signed, yet must not be reported as paid.
        Assert.DoesNotContain("支付成功", b.Get("Pay/RalvaTec/bank/Callback.aspx?" + string.Format(q, v) + Hmac(string.Concat(v))));
        v[4] = "100";
        Assert.Contains("交易签名无效", b.Get("Pay/RalvaTec/bank/Callback.aspx?" + string.Format(q, v) + "bad"));
        // After both the wrong-amount and the bad-sign callback, the order must still be unpaid.
        Assert.Equal(0, Status(orderNo));
        for (int i = 0; i < 2; i++)   // the browser's return shows the payment also when the order was already paid
            Assert.Contains("支付成功!,请到指定NPC领取元宝<br>订单号:" + orderNo, b.Get("pay/Ralvatec/bank/Callback.aspx?" + string.Format(q, v) + Hmac(string.Concat(v))));
        Paid(orderNo);
    }

    static string GatewayTestsOrder(PayShop s, PayBrowser b)
    {
        return PayTests.CentreBankOrder(s, b, 100);
    }

    [Fact]
    public void RalvaTecCardIsRefusedUnlessTheGatewayTakesItAndItsSignedCallbackPaysTheOrder()
    {
        PayShop s = Shop;
        PayBrowser b = new PayBrowser();
        // A card number unique to this run, so that /__last and /__set only see this test's
        // requests.
        string card = "RC" + Guid.NewGuid().ToString("N").Substring(0, 8); // the stand-in keeps its replies: a card of its own
        string orderNo = PayTests.CardOrder(s, b, card);
        Dictionary<string, string> form = new Dictionary<string, string>();
        // Collects the card form's fields whose names start with "p", whether or not their values
        // are quoted, so the form can be posted again.
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Body, "name='(p[^']*)' value=['\"]?([^'\">]*)"))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        // With no reply set for this card yet, the submission fails; the recorded request still
        // proves that the order number was sent.
        Assert.Contains("提交失败", b.Post("Pay/RalvaTec/card/AnnulCard.aspx", form));
        string ask = new WebClient().DownloadString("http://127.0.0.1:8099/__last?match=" + card);
        Assert.Contains("p2_Order=" + orderNo, ask);

        // The reply's hmac covers r0_Cmd and r1_Code only, because the empty r6_Order and
        // rq_ReturnMsg add nothing to the concatenation.
        string answer = "r0_Cmd=ChargeCardDirect\nr1_Code=1\nr6_Order=\nrq_ReturnMsg=\nhmac=" + Hmac("ChargeCardDirect1");
        GatewayServer("/__set", "match=" + card + "&reply=" + WebUtility.UrlEncode(answer));
        Assert.Contains("提交成功", b.Post("Pay/RalvaTec/card/AnnulCard.aspx", form));

        // These values are concatenated in field order for the hmac, in the same way as the bank
        // callback.
        string[] v = { "ChargeCardDirect", "1", "10001", orderNo, "50", "SZX", card, "50", "50", "0", "", "", "" };
        string q = string.Format("r0_Cmd={0}&r1_Code={1}&p1_MerId={2}&p2_Order={3}&p3_Amt={4}&p4_FrpId={5}&p5_CardNo={6}&p6_confirmAmount={7}&p7_realAmount={8}&p8_cardStatus={9}&p9_MP={10}&pb_BalanceAmt={11}&pc_BalanceAct={12}&hmac=", v);
        Assert.Contains("交易签名无效", b.Get("Pay/RalvaTec/card/Callback.aspx?" + q + "00"));
        Assert.Equal(0, Status(orderNo));
        // A correctly signed card callback answers with text beginning with SUCCESS.
        Assert.StartsWith("SUCCESS", b.Get("Pay/RalvaTec/card/Callback.aspx?" + q + Hmac(string.Concat(v))));
        Paid(orderNo);
    }

    [Fact]
    public void AlipaySignsTheRequestAndPaysOnlyWhatAlipayConfirms()
    {
        PayShop s = Shop;
        PayBrowser b = new PayBrowser();
        b.Get(s.CenterUrl);
        // paylisttype 2 with an amount of 20 creates an order for the gateway behind
        // Pay/721k/send.aspx, and the order number comes back in the redirect's billNo.
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "2", "tczmoney", "20", "ImageButton2.x", "1", "ImageButton2.y", "1"));
        string orderNo = PayBrowser.Param(b.Location, "billNo");
        string form = b.Get("Pay/721k/send.aspx?billNo=" + orderNo + "&money=20");
        // Ordinal ordering of the keys rebuilds the signing order: fields sorted by name, each
        // written as key=value, joined by "&".
        SortedDictionary<string, string> fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(form, "name='([^']*)' value=\"([^\"]*)\""))
            fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        string sign = fields["sign"];
        // The expected sign excludes sign and sign_type and covers payment_type as "1". The MD5
        // uses the gb2312 bytes with k6 appended.
        fields.Remove("sign"); fields.Remove("sign_type"); fields["payment_type"] = "1";
        Assert.Equal(Md5(string.Join("&", fields.Select(f => f.Key + "=" + f.Value)) + "k6", "gb2312"), sign);

        // The return's parameters are written already in sorted order, so the sign is simply the
        // MD5 of this string plus k6.
        string waiting = "notify_id=w" + orderNo + "&out_trade_no=" + orderNo + "&total_fee=20.00&trade_status=WAIT_BUYER_PAY";
        GatewayServer("/__set", "match=w" + orderNo + "&reply=true");
        // The notification is confirmed and validly signed but still waiting for the buyer, so the
        // return page fails and the order stays unpaid.
        Assert.Equal("支付失败", b.Get("Pay/721k/Return.aspx?" + waiting + "&sign_type=MD5&sign=" + Md5(waiting + "k6", "gb2312")).Trim());
        Assert.Equal(0, Status(orderNo));          // not paid yet
        string notifyId = "n" + orderNo;
        string paid = "notify_id=" + notifyId + "&out_trade_no=" + orderNo + "&total_fee=20.00&trade_status=TRADE_FINISHED";
        string ret = "Pay/721k/Return.aspx?" + paid + "&sign_type=MD5&sign=" + Md5(paid + "k6", "gb2312");
        // At this point no reply is set for this notify_id, so the return page's confirmation
        // check fails despite the valid sign.
        Assert.Equal("支付失败", b.Get(ret).Trim());          // Alipay has not confirmed this notify_id
        Assert.Equal(0, Status(orderNo));
        // After the server is told to answer "true" for this notify_id, the same return URL pays
        // the order.
        GatewayServer("/__set", "match=" + notifyId + "&reply=true");
        Assert.Contains("支付成功!,请到指定NPC领取元宝<br>订单号:" + orderNo, b.Get(ret));
        Paid(orderNo);
    }

    [Fact]
    public void TenpaySignsTheRequestAndItsSignedReturnPaysTheOrder()
    {
        PayShop s = Shop;
        PayBrowser b = new PayBrowser();
        b.Get(s.CenterUrl);
        // paylisttype 3 sends the order down the md5_pay redirect, which is checked next.
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "3", "tczmoney", "20", "ImageButton2.x", "1", "ImageButton2.y", "1"));
        string orderNo = PayBrowser.Param(b.Location, "billNo");
        b.Get(b.Location.Replace("../../", ""));
        Assert.Equal(302, b.Status);
        // The order of 20 is sent as total_fee 2000, so the amount is multiplied by 100; the
        // return below signs 2000 too.
        Assert.Equal("2000", PayBrowser.Param(b.Location, "total_fee"));
        Assert.Equal(orderNo, PayBrowser.Param(b.Location, "sp_billno"));
        // As in the bank test, the token is valid for money=1, so only the amount check can stop
        // the redirect; a 200 response instead of 302 shows it did.
        b.Get("Pay/721k/md5_pay.aspx?billNo=" + orderNo + "&money=1&Order=" + Md5(orderNo + "1").Substring(5, 10));
        Assert.Equal(200, b.Status);                 // not the order's price: not handed to Tenpay
        Assert.Contains("订单金额不符", b.Body);

        string date = DateTime.Now.ToString("yyyyMMdd");
        string signed = "cmdno=1&pay_result=0&date=" + date + "&transaction_id=" + orderNo + "&sp_billno=" + orderNo + "&total_fee=2000&fee_type=1&attach=tenpay";
        string ret = "Pay/721k/payresult.aspx?" + signed + "&bargainor_id=10001&sign=";
        Assert.Contains("认证签名失败", b.Get(ret + "00"));
        Assert.Equal(0, Status(orderNo));
        // The return sign is the uppercase MD5 of the signed fields plus "&key=k2" in gb2312. On
        // success the page points to ShowPay.aspx.
        Assert.Contains("/Pay/721k/ShowPay.aspx", b.Get(ret + Md5(signed + "&key=k2", "gb2312").ToUpper()));
        Paid(orderNo);
    }

    [Fact]
    public void KbpayReturnChecksTheSignAndPaysTheOrder()
    {
        // Row 14 is written here rather than in the static constructor, just before the send page
        // reads it.
        Kbpay();
        PayShop s = Shop;
        PayBrowser b = new PayBrowser();
        string orderNo = PayTests.CentreBankOrder(s, b, 100);
        b.Get("Pay/721k/bank/Send.aspx?billNo=" + orderNo + "&money=100&type=a");
        Assert.StartsWith("http://gate.kbpay.com/bank/index.asp?user_id=kb1&sp_id=347&total_fee=100&sp_billno=" + orderNo, b.Location);
        // The string that is signed differs from the query that is sent: sp_key=k14 sits between
        // sp_billno and total_fee, and result is left out.
        string q = "user_id=kb1&sp_id=347&sp_billno=" + orderNo + "&sp_key=k14&total_fee=100&sp_extdata=x";
        string ret = "Pay/721k/bank/Return.aspx?result=1&user_id=kb1&sp_id=347&sp_billno=" + orderNo + "&total_fee=100&sp_extdata=x&sign=";
        Assert.Contains("签名错误", b.Get(ret + "00"));
        Assert.Equal(0, Status(orderNo));
        // Uppercase MD5 over UTF-8; a valid return answers just "ok".
        Assert.Equal("ok", b.Get(ret + Md5(q, "utf-8").ToUpper()).Trim());
        Paid(orderNo);
    }

    [Fact]
    public void KbpaySxReturnPaysOnlyTheExactAmount()
    {
        Kbpay();
        string orderNo = PayTests.CentreBankOrder(Shop, new PayBrowser(), 100);
        string ret = "Pay/kb/sx/Return.aspx?result=1&user_id=kb1&sp_id=1&sp_billno=" + orderNo + "&sp_extdata=x&total_fee=";
        // Builds the uppercase sign for a given fee, so the 90 and 100 calls differ only in their
        // amount.
        Func<string, string> sign = fee => Md5("user_id=kb1&sp_id=1&sp_billno=" + orderNo + "&sp_key=k14&total_fee=" + fee + "&sp_extdata=x").ToUpper();
        Assert.Equal("签名错误", new PayBrowser().Get(ret + "100&sign=00").Trim());
        // A correctly signed 90 against the order's 100 gets "fail" and leaves the order unpaid.
        Assert.Equal("fail", new PayBrowser().Get(ret + "90&sign=" + sign("90")).Trim());
        Assert.Equal(0, Status(orderNo));
        Assert.Equal("ok", new PayBrowser().Get(ret + "100&sign=" + sign("100")).Trim());
        Paid(orderNo);
    }

    [Fact]
    public void CardResultPageWithoutTheOrderInTheSessionShowsNoTrace()
    {
        // A fresh browser has no order in its session, so the page must show its no-information
        // text and no exception trace.
        string page = new PayBrowser().Get("temp_Result.aspx");
        Assert.Contains("无充值信息", page);
        Assert.DoesNotContain("Exception", page);
    }

    // 721k: the card page submits the card server to server (payList 5 routed to 721k for this test), the
    // player sees the gateway's answer on Result.aspx, and the signed callback pays the amount the gateway reports
    [Fact]
    public void Card721kSubmitsTheSignedCardAndItsCallbackPaysTheReportedAmount()
    {
        PayShop s = Shop;
        PayBrowser b = new PayBrowser();
        string card = "K" + s.GameId, orderNo;
        // Routes card product 5 to the 721k gateway; the finally block restores 'ralvaTec' even if
        // an assertion fails, so later tests see the seeded route.
        PayShop.Insert("update payList set parent='15173' where id=5");
        try
        {
            for (int i = 0; i < 5; i++)   // five in a row: each answer of the gateway is closed once read
            {
                PayTests.CardOrder(s, b, card);
                Assert.Contains("Result.aspx?OrderNo=", b.Location);
            }
            // The order checked from here on is the last of the five, taken from its Result.aspx
            // redirect.
            orderNo = PayBrowser.Param(b.Location, "OrderNo");
        }
        finally { PayShop.Insert("update payList set parent='ralvaTec' where id=5"); }
        // The recorded request is URL-decoded, so pay_type and return_url can be read back and
        // placed into the expected sign.
        string ask = WebUtility.UrlDecode(new WebClient().DownloadString("http://127.0.0.1:8099/__last?match=" + card));
        Assert.StartsWith("http://api.721k.com/api/Pay_digate.aspx?bargainor_id=b3&", ask);
        Assert.Contains("&total_fee=50&", ask);
        // The sign covers these fields in this fixed order, with "&key=k3" appended; the uppercase
        // MD5 must equal the request's sign parameter.
        string signed = "bargainor_id=b3&sp_billno=" + orderNo + "&pay_type=" + PayBrowser.Param(ask, "pay_type") + "&return_url=" + PayBrowser.Param(ask, "return_url") + "&attach=www.paysite.example";
        Assert.Equal(Md5(signed + "&key=k3").ToUpper(), PayBrowser.Param(ask, "sign"));
        Assert.Contains("提交失败", b.Get("Pay/Result.aspx?OrderNo=" + orderNo));

        // {0} is the bargainor_id, so the same template produces both the wrong-merchant call and
        // the correct one.
        string q = "pay_result=0&bargainor_id={0}&sp_billno=" + orderNo + "&total_fee=40&attach=a";
        string cb = "Pay/721k/Callback.aspx?transaction_id=t&" + string.Format(q, "b3") + "&sign=";
        // A wrong bargainor_id is rejected before the sign is looked at; a wrong sign with the
        // right id gets the sign error instead.
        Assert.Equal("sp商号错误", b.Get("Pay/721k/Callback.aspx?transaction_id=t&" + string.Format(q, "x") + "&sign=00").Trim());
        Assert.Equal("签名错误", b.Get(cb + "00").Trim());
        Assert.Equal(0, Status(orderNo));
        Assert.Equal("OK", b.Get(cb + Md5(string.Format(q, "b3") + "&key=k3").ToUpper()).Trim());
        Paid(orderNo);
        // The card order was created at 50, and the callback reported 40.
        Assert.Equal(40m, Convert.ToDecimal(PayShop.Order(orderNo)["price"]));   // repaired to the amount paid
    }

    [Fact]
    public void IpsSignsTheRequestAndItsReturnPaysOnlyTheFullAmount()
    {
        PayBrowser b = new PayBrowser();
        string orderNo = PayTests.CentreBankOrder(Shop, b, 100), date = DateTime.Now.ToString("yyyyMMdd");
        string form = b.Get("Pay/ips/Send.aspx?billNo=" + orderNo + "&money=100&type=a");
        Assert.Contains("name=\"Mer_code\" value=\"m13\"", form);
        // The send sign is MD5 of order number, amount, date, "RMB" and k13, joined with nothing
        // in between.
        Assert.Contains("name=\"SignMD5\" value=\"" + Md5(orderNo + "100" + date + "RMBk13") + "\"", form);
        // Hidden reads single-quoted attributes, so the form's double quotes are swapped before
        // each lookup.
        string serverUrl = PayBrowser.Hidden(form.Replace('"', '\''), "ServerUrl");
        Assert.Contains("name=\"Merchanturl\" value=\"" + serverUrl + "\"", form);
        b.Get(PayBrowser.Hidden(form.Replace('"', '\''), "FailUrl"));
        Assert.Equal(200, b.Status);
        string ret = serverUrl + "?billno=" + orderNo + "&date=" + date + "&succ=Y&ipsbillno=i1&Currency_type=RMB&amount=";
        Assert.Contains("签名不正确", b.Get(ret + "100&signature=00"));
        // The return sign adds the success flag "Y" and ipsbillno "i1" between the date and the
        // currency. Amount 90 is validly signed but refused as a mismatch.
        Assert.Contains("提交金额与支付金额不符", b.Get(ret + "90&signature=" + Md5(orderNo + "90" + date + "Yi1RMBk13")));
        Assert.Equal(0, Status(orderNo));
        Assert.Contains("支付成功!,请到指定NPC领取元宝<br>订单号:" + orderNo, b.Get(ret + "100&signature=" + Md5(orderNo + "100" + date + "Yi1RMBk13")));
        Paid(orderNo);
    }

    // 19pay: the bank send form and its return (which now marks the order paid), and the card notification
    [Fact]
    public void JxPaySignsTheBankFormAndItsBankAndCardNotificationsPayTheOrder()
    {
        PayBrowser b = new PayBrowser();
        string orderNo = PayTests.CentreBankOrder(Shop, b, 100);
        string form = b.Get("Pay/JxPay/bank/send.aspx?billNo=" + orderNo + "&money=100");
        string date = PayBrowser.Hidden(form.Replace('"', '\''), "order_date"), returl = PayBrowser.Hidden(form.Replace('"', '\''), "returl");
        // The verifystring is the MD5 of the fields in this fixed order, with the empty pc_id kept
        // and merchant_key=k10 appended.
        Assert.Equal(Md5("version_id=2.00&merchant_id=m10&order_date=" + date + "&order_id=" + orderNo + "&amount=100&currency=RMB&returl=" + returl + "&pm_id=BC&pc_id=&merchant_key=k10"),
            PayBrowser.Hidden(form.Replace('"', '\''), "verifystring"));
        // The bank notification reuses the form's order_date as both order_date and pay_date, and
        // appends "&merchant_key=k10" for its verifystring.
        string bank = "version_id=2.00&merchant_id=m10&order_date=" + date + "&order_id=" + orderNo + "&amount=100&currency=RMB&pay_sq=q1&pay_date=" + date + "&pc_id=&result=Y";
        Assert.Contains("数据可疑", b.Get("Pay/721k/bank/Callback.aspx?" + bank + "&verifystring=00"));
        Assert.Contains("支付成功!<br>订单号:" + orderNo, b.Get("Pay/721k/bank/Callback.aspx?" + bank + "&verifystring=" + Md5(bank + "&merchant_key=k10")));
        Paid(orderNo);

        // Routes card product 5 to jxpaycard only for this order; the finally block restores the
        // seeded route.
        PayShop.Insert("update payList set parent='jxpaycard' where id=5");
        // Any card request containing orderdirect.do gets this XML reply, and the result page then
        // shows that the card is being charged.
        GatewayServer("/__set", "match=orderdirect.do&reply=" + WebUtility.UrlEncode("<response><result>P</result><resultstr></resultstr></response>"));
        try { PayTests.CardOrder(Shop, b, "J" + gameId); }
        finally { PayShop.Insert("update payList set parent='ralvaTec' where id=5"); }
        Assert.Contains("卡已提交，正在充值", b.Get("Pay/Result.aspx?OrderNo=" + PayBrowser.Param(b.Location, "OrderNo")));

        // Row 11 keeps its seeded key, so the expected card verifystring reads that key back from
        // the database.
        string k11 = PayShop.Query("select sKey from interface where id=11").Rows[0][0].ToString();
        orderNo = PayTests.CentreBankOrder(Shop, b, 100);
        string card = "version_id=2.00&merchant_id=m11&order_id=" + orderNo + "&result=Y&order_date=" + date + "&amount={0}&currency=RMB&pay_sq=q1&pay_date=" + date
            + "&count=1&card_num1=c&card_pwd1=p&pc_id1=x&card_status1=0&card_code1=0&card_date1=" + date + "&r1=";
        // Fills the amount into the template, signs the result with the row 11 key, and returns
        // the trimmed page, so each call differs only in amount.
        Func<string, string> notify = amount => b.Get("Pay/721k/card/Callback.aspx?" + string.Format(card, amount) + "&verifystring=" + Md5(string.Format(card, amount) + "&merchant_key=" + k11)).Trim();
        Assert.Contains("数据可疑", b.Get("Pay/721k/card/Callback.aspx?" + string.Format(card, "100") + "&verifystring=00"));
        Assert.Contains("提交金额与支付金额不符", notify("90"));
        Assert.Equal(0, Status(orderNo));
        // A matching amount of 100 with a valid verifystring is answered with "Y".
        Assert.Equal("Y", notify("100"));
        Paid(orderNo);
    }

    [Fact]
    public void VovlineCallbackChecksTheSignAndPaysTheOrder()
    {
        string orderNo = PayTests.CentreBankOrder(Shop, new PayBrowser(), 100);
        // The accepted p_amount is 10000 for this order of 100.
        string[] v = { "m16", "GB", orderNo, "20240101", "RMB", "10000", "r", "ref1", "20240101", "Y" };
        string q = string.Format("p_mid={0}&p_language={1}&p_orderid={2}&p_orderdate={3}&p_currency={4}&p_amount={5}&remark={6}&p_refid={7}&p_refdate={8}&p_paystatus={9}&p_signature=", v);
        Assert.Equal("[error]", new PayBrowser().Get("Pay/vovline/CallBack.aspx?" + q + "00").Trim());
        Assert.Equal(0, Status(orderNo));
        // The signature is the MD5 of the ten values concatenated in order, with k16 appended.
        Assert.Equal("[Succeed]", new PayBrowser().Get("Pay/vovline/CallBack.aspx?" + q + Md5(string.Concat(v) + "k16")).Trim());
        Paid(orderNo);
    }

    // bank send pages of the gateways the seed routes no payment to: chinabank's form, Ekapay's and cardla's
    // redirects, and their notifications (chinabank's at the v_url its form names)
    [Fact]
    public void ChinabankEkapayAndCardlaSignTheirBankRequestsAndTheirSignedNotificationsPay()
    {
        PayBrowser b = new PayBrowser();
        string orderNo = PayTests.CentreBankOrder(Shop, b, 100);
        string form = b.Get("Pay/chinabank/Send.aspx?billNo=" + orderNo + "&money=100").Replace('"', '\'');
        // The form's v_md5info is the uppercase MD5 of amount, CNY, order number, m7, v_url and
        // k7, joined with nothing between them.
        Assert.Equal(Md5("100CNY" + orderNo + "m7" + PayBrowser.Hidden(form, "v_url") + "k7").ToUpper(), PayBrowser.Hidden(form, "v_md5info"));
        string ret = PayBrowser.Hidden(form, "v_url") + "?v_oid=" + orderNo + "&v_pstatus=20&v_moneytype=CNY&v_amount=";
        Assert.Contains("校验失败", b.Get(ret + "100&v_md5str=00"));
        // The notification signs order number, v_pstatus, amount, CNY and k7; for 90 that gives
        // orderNo+"2090CNYk7", and for 100 orderNo+"20100CNYk7".
        Assert.Contains("提交金额与支付金额不符", b.Get(ret + "90&v_md5str=" + Md5(orderNo + "2090CNYk7").ToUpper()));
        Assert.Equal(0, Status(orderNo));
        Assert.Contains("支付成功!,请到指定NPC领取元宝<br>订单号:" + orderNo, b.Get(ret + "100&v_md5str=" + Md5(orderNo + "20100CNYk7").ToUpper()));
        Paid(orderNo);

        orderNo = PayTests.CentreBankOrder(Shop, b, 100);
        b.Get("Pay/Eka/Send.aspx?billNo=" + orderNo + "&money=100&type=a");
        // Takes the query between '?' and "&sign=", which is exactly the text that the sign covers
        // together with k12.
        string raw = b.Location.Substring(b.Location.IndexOf('?') + 1, b.Location.IndexOf("&sign=") - b.Location.IndexOf('?') - 1);
        Assert.StartsWith("http://port.ekapay.cc/chargebank.aspx?parter=m12&", b.Location);
        Assert.Contains("&value=100&orderid=" + orderNo + "&", raw);
        Assert.Equal(Md5(raw + "k12"), PayBrowser.Param(b.Location, "sign"));
        string eka = "orderid=" + orderNo + "&opstate=0&ovalue=100", ekaUrl = PayBrowser.Param(b.Location, "callbackurl");
        // A bad sign is answered with opstate=-2. A valid one is answered with opstate=0, and a
        // repeat still gets opstate=0 while Paid counts a single log row.
        Assert.Equal("opstate=-2", b.Get(ekaUrl + "?" + eka + "&sign=00").Trim());
        Assert.Equal(0, Status(orderNo));
        for (int i = 0; i < 2; i++)
            Assert.Equal("opstate=0", b.Get(ekaUrl + "?" + eka + "&sign=" + Md5(eka + "k12")).Trim());
        Paid(orderNo);

        orderNo = PayTests.CentreBankOrder(Shop, b, 100);
        b.Get("Pay/cardla/send.aspx?billNo=" + orderNo + "&money=100&type=a");
        // The redirect starts with the kalaUrl setting, then customer 10001 from row 2 and the
        // order's number and amount.
        Assert.StartsWith(Setting("kalaUrl") + "?customerid=10001&orderNumber=" + orderNo + "&ordermoney=100&", b.Location);
        // The sign spells the order field as "ordernumber" and adds cardNo and key k2; it is
        // compared ignoring case.
        Assert.Equal(Md5("customerid=10001&ordernumber=" + orderNo + "&cardno=" + PayBrowser.Param(b.Location, "cardNo") + "&ordermoney=100&key=k2"),
            PayBrowser.Param(b.Location, "sign"), StringComparer.OrdinalIgnoreCase);
        string kl = "customerid=10001&ordernumber=" + orderNo + "&cardno=icbc&ordermoney=100&state=1", klUrl = PayBrowser.Param(b.Location, "noticeUrl");
        Assert.Equal("签名错误", b.Get(klUrl + "?" + kl + "&sign=00").Trim());
        Assert.Equal(0, Status(orderNo));
        // The notification is sent twice with an uppercase sign; both calls get "OK", and Paid
        // still sees a single log row.
        for (int i = 0; i < 2; i++)
            Assert.Equal("OK", b.Get(klUrl + "?" + kl + "&sign=" + Md5(kl + "&key=k2").ToUpper()).Trim());
        Paid(orderNo);
    }
}

// A paid order reaches GamePay: the order is filed on the partition of the GamePay the fixture starts.
public class PaidOrderDeliveryTests : IClassFixture<GamePayFixture>
{
    readonly GamePayFixture f;

    public PaidOrderDeliveryTests(GamePayFixture fixture)
    {
        // Keeps the fixture so that the test can use its GameId.
        f = fixture;
    }

    [Fact]
    public void SignedCallbackPaysOnceAndDeliversTheCurrencyToGamePay()
    {
        PayBrowser b = new PayBrowser();
        // A card number tied to this fixture's game, so the order is filed on its partition.
        string card = "D" + f.GameId;
        string orderNo = PayTests.CardOrder(new PayShop { GameId = f.GameId }, b, card);
        string[] v = { "ChargeCardDirect", "1", "10001", orderNo, "50", "SZX", card, "50", "50", "0", "", "", "" };
        string q = string.Format("r0_Cmd={0}&r1_Code={1}&p1_MerId={2}&p2_Order={3}&p3_Amt={4}&p4_FrpId={5}&p5_CardNo={6}&p6_confirmAmount={7}&p7_realAmount={8}&p8_cardStatus={9}&p9_MP={10}&pb_BalanceAmt={11}&pc_BalanceAct={12}&hmac=", v);
        Assert.StartsWith("SUCCESS", b.Get("Pay/RalvaTec/card/Callback.aspx?" + q + GatewayTests.Hmac(string.Concat(v))));
        // The repeated callback must also succeed, while Paid at the end requires a single logged
        // payment.
        Assert.StartsWith("SUCCESS", b.Get("Pay/RalvaTec/card/Callback.aspx?" + q + GatewayTests.Hmac(string.Concat(v))));
        // The order's event is processed here, before the test waits for the delivery to show up.
        Assert.Equal("true", b.Get("Pay/DisposeEvent.aspx?orderNo=" + orderNo));
        Assert.Contains("player1", f.On.WaitFor(@"QuestDiary\HF元宝\50.txt", "player1"));
        GatewayTests.Paid(orderNo);
    }
}
