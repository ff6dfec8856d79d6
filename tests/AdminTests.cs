/*
 * Drives the administrator area through SiteClient as a browser would: each test opens a fresh
 * client, reads the captcha the page drew, posts the sign-in form, and checks the alert text or
 * the page reached. One test then reads the seeded admin row through AdminInfoBLL to confirm that
 * the sign-in wrote lastTime. Refused sign-in and sign-out are checked the same way: a guarded
 * page must answer with the script that sends the top frame back to Default.aspx.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using SystemBLL.Admin;
using SystemModel.Admin;
using Tests.Support;
using Xunit;

// The administrator's way in (~/admin/): sign-in with the captcha, the frameset, sign-out.
public class AdminTests
{
    [Fact]
    public void AdminSignsInWithSeededAccountAndReachesFrameset()
    {
        // Taken five seconds early so that a lastTime stored at whole-second precision, or by a
        // slightly slower clock, still compares as not earlier.
        DateTime before = DateTime.Now.AddSeconds(-5);
        SiteClient site = new SiteClient();
        site.Headers["Via"] = "1.1 proxy"; // a proxy that sends no X-Forwarded-For
        string html = site.LoginAdmin();
        Assert.EndsWith("/admin/main.aspx", site.Url.AbsolutePath);
        Assert.Contains("name=\"rightMain\"", html);

        AdminInfoModel m = new AdminInfoModel();
        m.userName = "admin";
        m.password = "7F146E9F4B353279B90C174876A6F1F8";
        DataRow row = AdminInfoBLL.Login(m).Tables["ds"].Rows[0];
        Assert.True(Convert.ToDateTime(row["lastTime"]) >= before);
    }

    [Fact]
    public void AdminSignInRefusesEmptyPassword()
    {
        SiteClient site = new SiteClient();
        site.Get("/admin/Default.aspx");
        site.PostBack("Btn_Login", "txtUser", "admin", "txtPass", "", "txtCheck", site.ReadCaptcha());
        Assert.Equal("密码不能为空！", SiteClient.Alert(site.Html));
        Assert.EndsWith("/admin/Default.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void AdminSignInRefusesWrongCaptcha()
    {
        SiteClient site = new SiteClient();
        site.Get("/admin/Default.aspx");
        string code = site.ReadCaptcha();
        // Drops the first character and appends one that differs from it, keeping the length: ABCD
        // gives BCDB and XYZW gives YZWA. The result can never equal the code, since that would
        // need every character equal to the first, including the appended one.
        string wrong = code.Substring(1) + (code[0] == 'A' ? "B" : "A");
        site.PostBack("Btn_Login", "txtUser", "admin", "txtPass", "admin888", "txtCheck", wrong);
        Assert.Equal("验证码不正确！", SiteClient.Alert(site.Html));
        // The refused sign-in created no admin session, so main.aspx answers only with the script
        // that moves the top frame back to the sign-in page.
        site.Get("/admin/main.aspx");
        Assert.Contains("top.location = 'Default.aspx'", site.Html);
    }

    [Fact]
    public void FramesetShowsMenuAndBody()
    {
        SiteClient site = new SiteClient();
        string frameset = site.LoginAdmin();
        // Takes the first frame src containing "menu" and the src of the rightMain frame, then
        // fetches each; site.Html keeps the last response, so the logout link is checked on the
        // menu page.
        string menu = Regex.Match(frameset, "src=\"([^\"]*menu[^\"]*)\"").Groups[1].Value;
        string body = Regex.Match(frameset, "name=\"rightMain\" src=\"([^\"]*)\"").Groups[1].Value;
        Assert.Contains("admin_Order.aspx?status=1", site.Get(menu));
        Assert.Contains("LoginOut.aspx", site.Html);
        Assert.Contains("管理后台", site.Get(body));
    }

    [Fact]
    public void SignOutClearsSessionAndAdminPageSendsBackToLogin()
    {
        SiteClient site = new SiteClient();
        site.LoginAdmin();
        // While signed in, the list page carries no redirect script; after sign-out the same page
        // must redirect and render no table.
        Assert.DoesNotContain("top.location", site.Get("/admin/admin_AdminList.aspx"));
        site.Get("/admin/LoginOut.aspx");
        Assert.Equal("已成功退出！", SiteClient.Alert(site.Html));
        site.Get("/admin/admin_AdminList.aspx");
        Assert.Contains("top.location = 'Default.aspx'", site.Html);
        Assert.DoesNotContain("<table", site.Html);
    }
}
