/*
 * Exercises the agent back office end to end. Agent.Create inserts an agent row with an MD5
 * password straight through PayShop, Login drives the captcha sign-in on the agent's own
 * SiteClient, and AddMerchant attaches merchants to that agent. Each test acts through the pages,
 * then checks both the alert text and the rows the pages wrote, read back with Row. Merchants and
 * orders are seeded before the pages that list them are fetched.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Tests.Support;
using Xunit;

// An agent the test inserts, signed in at ~/agent/Default.aspx.
public class Agent
{
    public int Id;
    public string Name, Password = "ag123";
    public SiteClient Site = new SiteClient();

    /// <summary>
    /// Returns the 32-character uppercase hex digest of the UTF-8 bytes, with the dashes
    /// BitConverter places between bytes removed; tests compare it with the stored agent password.
    /// </summary>
    public static string Md5(string s)
    {
        using (MD5 md5 = MD5.Create())
        {
            return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "");
        }
    }

    public static Agent Create()
    {
        Agent a = new Agent();
        a.Name = Merchant.Unique("a");
        // The password column receives the hash of Password, not the text, and the key Insert
        // returns becomes Id.
        a.Id = (int)PayShop.Insert("insert into agent (agentName, Name, password, regTime, bankType) values (@p0, '代理甲', @p1, now(), '工商银行')", a.Name, Md5(a.Password));
        return a;
    }

    public string Login(string password = null)
    {
        // Posts at most four times, starting over with a fresh page and captcha only while the
        // alert is the wrong-captcha one. Any other alert, or the frameset, is returned at once,
        // and after the fourth try whatever came back is returned.
        for (int tries = 0; ; tries++)
        {
            Site.Get("/agent/Default.aspx");
            Site.PostBack("Btn_Login", "txtUser", Name, "txtPass", password ?? Password, "txtCheck", Site.ReadCaptcha());
            if (tries >= 3 || SiteClient.Alert(Site.Html) != "验证码不正确！") return Site.Html;
        }
    }

    public Merchant AddMerchant()
    {
        return Merchant.Create(true, Id);
    }
}

// Issue 9: the agent back office (~/agent/).
public class AgentTests
{
    /// <summary>
    /// Returns the first row only; an empty result throws IndexOutOfRangeException and fails the
    /// test at that point.
    /// </summary>
    static DataRow Row(string sql, params object[] args)
    {
        return PayShop.Query(sql, args).Rows[0];
    }

    [Fact]
    public void AgentSignsInSeesMenuAndWelcomeAndSignsOut()
    {
        Agent a = Agent.Create();
        string frameset = a.Login();
        Assert.EndsWith("/agent/main.aspx", a.Site.Url.AbsolutePath);
        Assert.Contains("src=\"body.aspx\"", frameset);
        string menu = a.Site.Get("/agent/Menu.aspx");
        Assert.Contains(a.Name, menu);
        Assert.Contains("游戏充值平台", menu);
        Assert.Contains("AddGm.aspx", menu);
        Assert.Contains("欢迎", a.Site.Get("/agent/body.aspx"));
        // A freshly created agent has no earlier sign-ins, so after this one successful sign-in
        // the count must be exactly one.
        Assert.Equal(1, Convert.ToInt32(Row("select count(*) from loginlog where userID=@p0 and type=2", a.Id)[0]));
        a.Site.Get("/agent/logout.aspx");
        // After logout the session no longer holds the agent, so the menu gives only the sign-in
        // alert.
        Assert.Equal("请先登录！", SiteClient.Alert(a.Site.Get("/agent/Menu.aspx")));

        Agent b = Agent.Create();
        b.Site.Headers["Via"] = "1.1 proxy"; // a proxy that sends no X-Forwarded-For
        b.Login();
        Assert.EndsWith("/agent/main.aspx", b.Site.Url.AbsolutePath);
        // The logged lastIP must be the connecting address, here loopback, not something drawn
        // from the proxy headers.
        Assert.Equal("127.0.0.1", Row("select lastIP from loginlog where userID=@p0 and type=2", b.Id)[0]);
    }

    [Fact]
    public void AgentSignsUpFromTheSignInPageAndATakenNameIsRefused()
    {
        Agent a = new Agent();
        a.Name = Merchant.Unique("r");
        a.Site.Get("/agent/Default.aspx");
        a.Site.PostBack("Btn_Reg");
        Assert.EndsWith("/AgentReg.aspx", a.Site.Url.AbsolutePath);
        Assert.Equal("注册成功,请先登录！", SiteClient.Alert(a.Site.PostBack("Submit", "txtAgentName", a.Name, "txtPass", a.Password, "txtName", "代理乙")));
        // The sign-up page created this row, so Id is read back from the database by name.
        a.Id = Convert.ToInt32(Row("select id from agent where agentName=@p0", a.Name)[0]);
        a.Site.Get("/AgentReg.aspx");
        // A second sign-up under a taken name is refused, even with a different password and no
        // real name.
        Assert.Equal("用户名已存在！", SiteClient.Alert(a.Site.PostBack("Submit", "txtAgentName", a.Name, "txtPass", "x")));
        a.Login();
        Assert.EndsWith("/agent/main.aspx", a.Site.Url.AbsolutePath);
    }

    [Fact]
    public void SignInRefusesEmptyAndWrongPassword()
    {
        Agent a = Agent.Create();
        Assert.Equal("密码不能为空！", SiteClient.Alert(a.Login("")));
        Assert.Equal("用户名或密码不正确！", SiteClient.Alert(a.Login("bad")));
        // No captcha image was fetched in the new session, so the posted code ABCD must be refused
        // even though the password is correct.
        a.Site = new SiteClient(); // no captcha drawn in this session
        a.Site.Get("/agent/Default.aspx");
        Assert.Equal("验证码不正确！", SiteClient.Alert(a.Site.PostBack("Btn_Login", "txtUser", a.Name, "txtPass", a.Password, "txtCheck", "ABCD")));
    }

    [Fact]
    public void PagesWithoutAnAgentSessionOnlyAskToSignIn()
    {
        Merchant m = Merchant.Create();
        SiteClient guest = new SiteClient();
        // Every listed page, including one that takes a merchant id, must show a client that never
        // signed in only the sign-in alert and no form.
        foreach (string page in new[] { "GmIncomeStatistics.aspx", "InterfaceStatistics.aspx", "Finance.aspx", "Order.aspx", "Password.aspx", "SysDeduction.aspx", "UserSetPrice.aspx?id=" + m.Id })
        {
            Assert.Equal("请先登录！", SiteClient.Alert(guest.Get("/agent/" + page)));
            Assert.DoesNotContain("<form", guest.Html);
        }

        Agent a = Agent.Create();
        a.Login();
        // Copying the agent's page and address into the guest lets PostBack submit the AddGm form
        // from a client without the agent session. The reply must be the timeout alert, and no
        // users row may be created.
        guest.Html = a.Site.Get("/agent/AddGm.aspx"); // the form, posted after the session has ended
        guest.Url = a.Site.Url;
        string name = Merchant.Unique("g");
        Assert.Equal("登陆超时！", SiteClient.Alert(guest.PostBack("btn_Reg", "txtUserName", name, "txtPass", "p1")));
        Assert.Equal(0, PayShop.Query("select id from users where userName=@p0", name).Rows.Count);
    }

    [Fact]
    public void AgentAddsMerchantAndFindsItInTheList()
    {
        Agent a = Agent.Create();
        a.Login();
        string name = Merchant.Unique("g");
        Assert.Contains("/Register.aspx?" + a.Id, a.Site.Get("/agent/AddGm.aspx"));
        a.Site.PostBack("btn_Reg", "txtUserName", name, "txtPass", "p1", "txtName", "王五");
        Assert.Equal("注册成功,请先登录！", SiteClient.Alert(a.Site.Html));
        // A merchant added here gets parentId set to the agent and a default group row of its own.
        DataRow u = Row("select id, parentId from users where userName=@p0", name);
        Assert.Equal(a.Id, Convert.ToInt32(u["parentId"]));
        Assert.Equal("默认分组", Row("select groupName from groups where userID=@p0", u["id"])[0]);

        a.Site.Get("/agent/AddGm.aspx");
        a.Site.PostBack("btn_Reg", "txtUserName", name, "txtPass", "p1");
        Assert.Equal("用户名已存在！", SiteClient.Alert(a.Site.Html));
        Assert.Contains("location.href = 'AddGm.aspx'", a.Site.Html);

        // Created under no agent, so it must be missing from this agent's list.
        Merchant other = Merchant.Create();
        string list = a.Site.Get("/agent/GmList.aspx");
        Assert.Contains(name, list);
        Assert.DoesNotContain(other.Name, list);
        a.Site.PostBack("btn_Search", "txtUserInfo", name);
        Assert.Contains(name, a.Site.Html);

        Merchant rich = a.AddMerchant(), poor = a.AddMerchant();
        rich.AddOrder(1, 480);
        poor.AddOrder(1, 40);
        // The empty name clears the text filter. The 100 to 1000 range keeps rich (480) and drops
        // poor (40), as well as the merchant added above, which has no orders.
        a.Site.PostBack("btn_Search", "txtUserInfo", "", "txtMoneyFrom", "100", "txtMoneyTo", "1000");
        Assert.Contains(rich.Name, a.Site.Html);
        Assert.DoesNotContain(poor.Name, a.Site.Html);
        Assert.DoesNotContain(name, a.Site.Html);
    }

    [Fact]
    public void AgentSetsMerchantRatePerChannel()
    {
        Agent a = Agent.Create();
        Merchant m = a.AddMerchant();
        a.Login();
        a.Site.Get("/agent/UserSetPrice.aspx?id=" + m.Id);
        // The textbox in the grid's first data row; the checks read the rate stored for pID 1.
        a.Site.PostBack("btnSetPrice", "MGrid$ctl02$txtBili", "3");
        Assert.StartsWith("设置成功！", SiteClient.Alert(a.Site.Html));
        Assert.Equal(3.0, Convert.ToDouble(Row("select percentage from ticheng where userID=@p0 and pID=1", m.Id)[0]));
        foreach (string refused in new[] { "1000", "x" }) // above the cost, or no number: the stored rate stays
        {
            a.Site.Get("/agent/UserSetPrice.aspx?id=" + m.Id);
            a.Site.PostBack("btnSetPrice", "MGrid$ctl02$txtBili", refused);
            // The alert reads as success even when the value is not taken; only the unchanged 3.0
            // in ticheng shows the refusal.
            Assert.StartsWith("设置成功！", SiteClient.Alert(a.Site.Html));
            Assert.Equal(3.0, Convert.ToDouble(Row("select percentage from ticheng where userID=@p0 and pID=1", m.Id)[0]));
        }

        Agent b = Agent.Create();
        Merchant other = b.AddMerchant();
        // A merchant under another agent is refused on the first request, and the rate form is not
        // rendered.
        Assert.Equal("无此用户设置权限！", SiteClient.Alert(a.Site.Get("/agent/UserSetPrice.aspx?id=" + other.Id)));
        Assert.DoesNotContain("txtBili", a.Site.Html);
        a.Site.Get("/agent/UserSetPrice.aspx?id=" + m.Id);
        PayShop.Insert("update users set parentId=@p0 where id=@p1", b.Id, m.Id); // handed to another agent meanwhile
        // The postback is checked against current ownership rather than the page loaded earlier,
        // so it is refused and the rate stays 3.
        a.Site.PostBack("btnSetPrice", "MGrid$ctl02$txtBili", "2");
        Assert.Equal("无此用户设置权限！", SiteClient.Alert(a.Site.Html));
        Assert.Equal(3.0, Convert.ToDouble(Row("select percentage from ticheng where userID=@p0 and pID=1", m.Id)[0]));
    }

    [Fact]
    public void AgentViewsAndSavesOwnDetails()
    {
        Agent a = Agent.Create();
        a.Login();
        Assert.Contains("value=\"代理甲\"", a.Site.Get("/agent/AgentInfo.aspx"));
        // Only the name and bank card are posted; the stored password hash must pass through the
        // save unchanged.
        a.Site.PostBack("btn_Submit", "txtName", "代理乙", "txtBankCard", "955880001");
        Assert.Equal("修改成功！", SiteClient.Alert(a.Site.Html));
        DataRow r = Row("select Name, bankCard, password from agent where id=@p0", a.Id);
        Assert.Equal("代理乙", r["Name"]);
        Assert.Equal("955880001", r["bankCard"]);
        Assert.Equal(Agent.Md5(a.Password), r["password"]);
    }

    [Fact]
    public void AgentChangesPasswordAndMustSignInAgain()
    {
        Agent a = Agent.Create();
        a.Login();
        a.Site.Get("/agent/Password.aspx");
        a.Site.PostBack("btn_Submit", "txtPass", "n1", "txtConfirmPass", "n2");
        Assert.Equal("密码、确认密码必须一致！", SiteClient.Alert(a.Site.Html));
        a.Site.PostBack("btn_Submit", "txtPass", "n1", "txtConfirmPass", "n1");
        Assert.Equal("修改成功,请重新登录！", SiteClient.Alert(a.Site.Html));
        Assert.Equal(Agent.Md5("n1"), Row("select password from agent where id=@p0", a.Id)[0]);
        // Login posts Password, so it is updated before signing in again.
        a.Password = "n1";
        a.Login();
        Assert.EndsWith("/agent/main.aspx", a.Site.Url.AbsolutePath);
    }

    [Fact]
    public void DeductionsAreSetPerMerchantAndAgentWide()
    {
        Agent a = Agent.Create();
        Merchant m = a.AddMerchant();
        a.Login();
        a.Site.Get("/agent/EditDeduction.aspx?id=" + m.Id);
        a.Site.PostBack("BtnEdit", "txtCard", "5", "txtMobile", "7");
        Assert.Equal("设置成功！", SiteClient.Alert(a.Site.Html));
        string list = a.Site.Get("/agent/DeductionOrder.aspx");
        // The card and mobile deductions appear as adjacent cells after the merchant name, in the
        // order posted: 5, then 7.
        Assert.Contains("<td>" + m.Name + "</td><td>5</td><td>7</td>", list);
        // type=delete on the same page removes the merchant's setting, so the list no longer names
        // it.
        a.Site.Get("/agent/EditDeduction.aspx?id=" + m.Id + "&type=delete");
        Assert.Equal("删除成功！", SiteClient.Alert(a.Site.Html));
        Assert.DoesNotContain(m.Name, a.Site.Get("/agent/DeductionOrder.aspx"));

        a.Site.Get("/agent/SysDeduction.aspx");
        a.Site.PostBack("BtnEdit", "txtCard", "3", "txtMobile", "4");
        Assert.Equal("设置成功！", SiteClient.Alert(a.Site.Html));
        Assert.Contains("value=\"3\"", a.Site.Get("/agent/SysDeduction.aspx"));
        a.Site.PostBack("BtnEdit", "txtCard", "x");
        Assert.Equal("扣除点卡比例只能为整数！", SiteClient.Alert(a.Site.Html));
    }

    [Fact]
    public void AgentSeesOnlyOwnMerchantsOrdersWithTotals()
    {
        Agent a = Agent.Create();
        Merchant m = a.AddMerchant();
        string mine = Merchant.Unique("ao"), failed = Merchant.Unique("af"), other = Merchant.Unique("x");
        // The first argument is the order status. Only the status 1 order of 100 counts toward the
        // filtered total, so the failed order of 10 is left out and the total reads 100, not 110.
        m.AddOrder(1, 100, mine);
        m.AddOrder(0, 10, failed);
        Merchant.Create().AddOrder(1, 100, other);
        a.Login();
        string all = a.Site.Get("/agent/Order.aspx");
        Assert.Contains(mine, all);
        Assert.Contains(failed, all);
        Assert.DoesNotContain(other, all);
        string ok = a.Site.Get("/agent/Order.aspx?status=1");
        Assert.Contains(mine, ok);
        Assert.DoesNotContain(failed, ok);
        Assert.Contains("总金额：100", ok);
        a.Site.PostBack("btn_Search", "txtUserName", "nobody");
        Assert.DoesNotContain(mine, a.Site.Html);
    }

    [Fact]
    public void IncomeIsCountedPerMerchantAndPerChannel()
    {
        Agent a = Agent.Create();
        Merchant m = a.AddMerchant();
        m.AddOrder(1, 100);
        m.AddOrder(1, 20);
        a.Login();
        // Two paid orders of 100 and 20 sum to 120 on the merchant row, and the channel row counts
        // 2 orders totalling 120.
        Assert.Contains("<td>" + m.Name + "</td><td>120", a.Site.Get("/agent/GmIncomeStatistics.aspx"));
        Assert.Contains("<td>szxqgk</td><td>2</td><td>120", a.Site.Get("/agent/InterfaceStatistics.aspx"));
    }

    [Fact]
    public void CommissionIsShownAndSettlementRequestedOncePerDay()
    {
        Agent a = Agent.Create();
        Merchant m = a.AddMerchant();
        // Seeded one day back with agentstate 0 and agentPrice 150; the commission shown must be
        // that 150, not the price of 1000 or the userPrice of 800.
        PayShop.Insert("insert into orders (userID, orderNo, status, agentstate, price, userPrice, agentPrice, type, createDate) values (@p0, @p1, 1, 0, 1000, 800, 150, 'zfb', now() - interval 1 day)", m.Id, Merchant.Unique("y"));
        a.Login();
        Assert.Contains("代理佣金：150", a.Site.Get("/agent/Finance.aspx"));
        Assert.Contains("150.00", a.Site.Get("/agent/Reckoning.aspx"));
        a.Site.PostBack("Btn_Submit", "txtRemark", "月结");
        Assert.Equal("申请成功！", SiteClient.Alert(a.Site.Html));
        Assert.Contains("月结", a.Site.Get("/agent/Reckoning.aspx"));
        // A second request on the same day is refused, whatever the remark.
        a.Site.PostBack("Btn_Submit", "txtRemark", "again");
        Assert.Equal("今天已经申请过，请勿重复提交！", SiteClient.Alert(a.Site.Html));
    }

    [Fact]
    public void ComplaintIsSentAndListed()
    {
        Agent a = Agent.Create();
        a.Login();
        a.Site.Get("/agent/Complaints.aspx");
        a.Site.PostBack("BtnSubmit", "txtContent", "结算太慢");
        Assert.Equal("提交成功！", SiteClient.Alert(a.Site.Html));
        Assert.Contains("结算太慢", a.Site.Get("/agent/Complaints.aspx"));
        // A complaint sent from the agent pages is stored with userType 0.
        Assert.Equal(0, Convert.ToInt32(Row("select userType from complaints where userID=@p0", a.Id)[0]));
    }
}
