using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;
using Xunit;

// Issue 11: the gateway send and notify/return pages. The test plays the gateway: it signs the notification
// itself with the key in the interface table (or, for the RalvaTec SDK, the key in web.config).
public class GatewayTests
{
    static Dictionary<string, string> F(params string[] kv) { return PayBrowser.Fields(kv); }

    static GatewayTests()
    {
        PayShop.Insert("update interface set customerID='10001', sKey='k2' where id=2");
        PayShop.Insert("update interface set customerID='b3', sKey='k3' where id=3");
        PayShop.Insert("update interface set userName='seller@example.com', customerID='2088000000000001', sKey='k6' where id=6");
        PayShop.Insert("update interface set customerID='kb1', sKey='k14' where id=14");
    }

    static string Md5(string s, string charset)
    {
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(Encoding.GetEncoding(charset).GetBytes(s)).Select(x => x.ToString("x2")));
    }

    static string Hmac(string s)
    {
        using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(Setting("RalvaTecKey"))))
            return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(x => x.ToString("x2")));
    }

    // an appSettings value of the site's web.config
    static string Setting(string key)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "006_SystemWeb/web/web.config"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(dir, "006_SystemWeb/web/web.config"));
        XmlElement e = (XmlElement)doc.SelectSingleNode("//appSettings/add[@key='" + key + "']");
        return e == null ? "" : e.GetAttribute("value");
    }

    static int Status(string orderNo) { return Convert.ToInt32(PayShop.Order(orderNo)["status"]); }

    static string GatewayServer(string path, string body)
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
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string orderNo = GatewayTestsOrder(s, b);
        string page = b.Get(b.Location.Replace("../../", ""));
        string url = HttpUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(page, "id=\"buy\" href=\"([^\"]*)\"").Groups[1].Value);
        Assert.Equal("ICBC-NET-B2C", PayBrowser.Param(url, "pd_FrpId"));
        Assert.Equal(Hmac("Buy" + Setting("RalvaTecMerId") + orderNo + "100CNYGamePayGamePayGamePay" + HttpUtility.UrlDecode(PayBrowser.Param(url, "p8_Url")) + "0ICBC-NET-B2C1"), PayBrowser.Param(url, "hmac"));

        string[] v = { "10001", "Buy", "1", "T1", "100", "RMB", "GamePay", orderNo, "", "", "1", "20240101" };
        string q = "p1_MerId={0}&r0_Cmd={1}&r1_Code={2}&r2_TrxId={3}&r3_Amt={4}&r4_Cur={5}&r5_Pid={6}&r6_Order={7}&r7_Uid={8}&r8_MP={9}&r9_BType={10}&rp_PayDate={11}&hmac=";
        Assert.Contains("交易签名无效", b.Get("Pay/RalvaTec/bank/Callback.aspx?" + string.Format(q, v) + "bad"));
        Assert.Equal(0, Status(orderNo));
        Assert.Contains("支付成功!,请到指定NPC领取元宝<br>订单号:" + orderNo, b.Get("pay/Ralvatec/bank/Callback.aspx?" + string.Format(q, v) + Hmac(string.Concat(v))));
        Assert.Equal(1, Status(orderNo));
    }

    static string GatewayTestsOrder(PayShop s, PayBrowser b)
    {
        return PayTests.CentreBankOrder(s, b, 100);
    }

    [Fact]
    public void RalvaTecCardIsRefusedUnlessTheGatewayTakesItAndItsSignedCallbackPaysTheOrder()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string card = "RC" + s.GameId;
        string orderNo = PayTests.CardOrder(s, b, card);
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Body, "name='(p[^']*)' value=['\"]?([^'\">]*)"))
            form[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
        Assert.Contains("提交失败", b.Post("Pay/RalvaTec/card/AnnulCard.aspx", form));
        string ask = new WebClient().DownloadString("http://127.0.0.1:8099/__last?match=" + card);
        Assert.Contains("p2_Order=" + orderNo, ask);

        string answer = "r0_Cmd=ChargeCardDirect\nr1_Code=1\nr6_Order=\nrq_ReturnMsg=\nhmac=" + Hmac("ChargeCardDirect1");
        GatewayServer("/__set", "match=" + card + "&reply=" + HttpUtility.UrlEncode(answer));
        Assert.Contains("提交成功", b.Post("Pay/RalvaTec/card/AnnulCard.aspx", form));

        string[] v = { "ChargeCardDirect", "1", "10001", orderNo, "50", "SZX", card, "50", "50", "0", "", "", "" };
        string q = string.Format("r0_Cmd={0}&r1_Code={1}&p1_MerId={2}&p2_Order={3}&p3_Amt={4}&p4_FrpId={5}&p5_CardNo={6}&p6_confirmAmount={7}&p7_realAmount={8}&p8_cardStatus={9}&p9_MP={10}&pb_BalanceAmt={11}&pc_BalanceAct={12}&hmac=", v);
        Assert.Contains("交易签名无效", b.Get("Pay/RalvaTec/card/Callback.aspx?" + q + "00"));
        Assert.Equal(0, Status(orderNo));
        Assert.StartsWith("SUCCESS", b.Get("Pay/RalvaTec/card/Callback.aspx?" + q + Hmac(string.Concat(v))));
        Assert.Equal(1, Status(orderNo));
    }

    [Fact]
    public void AlipaySignsTheRequestAndPaysOnlyWhatAlipayConfirms()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        b.Get(s.CenterUrl);
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "2", "tczmoney", "20", "ImageButton2.x", "1", "ImageButton2.y", "1"));
        string orderNo = PayBrowser.Param(b.Location, "billNo");
        string form = b.Get("Pay/721k/send.aspx?billNo=" + orderNo + "&money=20");
        SortedDictionary<string, string> fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(form, "name='([^']*)' value=\"([^\"]*)\""))
            fields[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
        string sign = fields["sign"];
        fields.Remove("sign"); fields.Remove("sign_type"); fields["payment_type"] = "1";
        Assert.Equal(Md5(string.Join("&", fields.Select(f => f.Key + "=" + f.Value)) + "k6", "gb2312"), sign);

        string notifyId = "n" + orderNo;
        string paid = "notify_id=" + notifyId + "&out_trade_no=" + orderNo + "&total_fee=20.00&trade_status=TRADE_FINISHED";
        string ret = "Pay/721k/Return.aspx?" + paid + "&sign_type=MD5&sign=" + Md5(paid + "k6", "gb2312");
        Assert.Equal("支付失败", b.Get(ret).Trim());          // Alipay has not confirmed this notify_id
        Assert.Equal(0, Status(orderNo));
        GatewayServer("/__set", "match=" + notifyId + "&reply=true");
        Assert.Contains("支付成功!,请到指定NPC领取元宝<br>订单号:" + orderNo, b.Get(ret));
        Assert.Equal(1, Status(orderNo));
    }

    [Fact]
    public void TenpaySignsTheRequestAndItsSignedReturnPaysTheOrder()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        b.Get(s.CenterUrl);
        b.PostBack(s.CenterUrl, F("passport", "p1", "sureport", "p1", "qq", "", "paylisttype", "3", "tczmoney", "20", "ImageButton2.x", "1", "ImageButton2.y", "1"));
        string orderNo = PayBrowser.Param(b.Location, "billNo");
        b.Get(b.Location.Replace("../../", ""));
        Assert.Equal(302, b.Status);
        Assert.Equal("2000", PayBrowser.Param(b.Location, "total_fee"));
        Assert.Equal(orderNo, PayBrowser.Param(b.Location, "sp_billno"));

        string date = DateTime.Now.ToString("yyyyMMdd");
        string signed = "cmdno=1&pay_result=0&date=" + date + "&transaction_id=" + orderNo + "&sp_billno=" + orderNo + "&total_fee=2000&fee_type=1&attach=tenpay";
        string ret = "Pay/721k/payresult.aspx?" + signed + "&bargainor_id=10001&sign=";
        Assert.Contains("认证签名失败", b.Get(ret + "00"));
        Assert.Equal(0, Status(orderNo));
        Assert.Contains("/Pay/721k/ShowPay.aspx", b.Get(ret + Md5(signed + "&key=k2", "gb2312").ToUpper()));
        Assert.Equal(1, Status(orderNo));
    }

    [Fact]
    public void KbpayReturnChecksTheSignAndPaysTheOrder()
    {
        PayShop s = PayShop.Create();
        PayBrowser b = new PayBrowser();
        string orderNo = PayTests.CentreBankOrder(s, b, 100);
        b.Get("Pay/721k/bank/Send.aspx?billNo=" + orderNo + "&money=100&type=a");
        Assert.StartsWith("http://gate.kbpay.com/bank/index.asp?user_id=kb1&sp_id=347&total_fee=100&sp_billno=" + orderNo, b.Location);
        string q = "user_id=kb1&sp_id=347&sp_billno=" + orderNo + "&sp_key=k14&total_fee=100&sp_extdata=x";
        string ret = "Pay/721k/bank/Return.aspx?result=1&user_id=kb1&sp_id=347&sp_billno=" + orderNo + "&total_fee=100&sp_extdata=x&sign=";
        Assert.Contains("签名错误", b.Get(ret + "00"));
        Assert.Equal(0, Status(orderNo));
        Assert.Equal("ok", b.Get(ret + Md5(q, "utf-8").ToUpper()).Trim());
        Assert.Equal(1, Status(orderNo));
    }
}
