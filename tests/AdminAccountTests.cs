using System;
using System.Data;
using SystemBLL.Admin;
using SystemBLL.Agent;
using SystemBLL.Sys;
using SystemBLL.User;
using SystemModel.Admin;
using SystemModel.Agent;
using SystemModel.Sys;
using SystemModel.User;
using Tests.Support;
using Xunit;

// Issue 7: the administrator manages administrators, agents, merchants' rates, gateways and settings.
public class AdminAccountTests
{
    static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    static SiteClient Admin()
    {
        SiteClient site = new SiteClient();
        site.LoginAdmin();
        return site;
    }

    static DataRow AdminRow(string userName)
    {
        return AdminInfoBLL.GetList(new AdminInfoModel()).Tables["ds"].Select("userName='" + userName + "'")[0];
    }

    [Fact]
    public void AdministratorIsAddedEditedAndDeleted()
    {
        string name = Unique("adm");
        SiteClient site = Admin();
        site.Get("/admin/admin_EditAdmin.aspx?type=add");
        site.PostBack("btn_Submit", "txtUser", name, "txtPass", "p1", "txtConfirmPass", "p2", "txtRemark", "r");
        Assert.Contains("密码与确认密码必须一致", site.Html);
        site.Get("/admin/admin_EditAdmin.aspx?type=add");
        site.PostBack("btn_Submit", "txtUser", name, "txtPass", "p1", "txtConfirmPass", "p1", "txtRemark", "r");
        Assert.Contains("新增成功", site.Html);
        Assert.Contains(name, site.Get("/admin/admin_AdminList.aspx"));

        // only the remark changes: the password stays as it was
        string id = AdminRow(name)["id"].ToString();
        site.Get("/admin/admin_EditAdmin.aspx?type=up&id=" + id);
        site.PostBack("btn_Submit", "txtPass", "", "txtConfirmPass", "", "txtRemark", "r2");
        Assert.Contains("修改成功,请重新登录", site.Html);
        Assert.Equal("r2", AdminRow(name)["remark"]);
        Assert.Contains("rightMain", new SiteClient().LoginAdmin(name, "p1"));

        site = Admin();
        site.Get("/admin/admin_EditAdmin.aspx?type=del&id=" + id);
        Assert.Contains("删除成功", site.Html);
        Assert.False(AdminInfoBLL.Exists(name));
    }

    [Fact]
    public void AgentProfileIsSavedAndReloaded()
    {
        AgentInfoModel agent = new AgentInfoModel();
        agent.agentName = Unique("agt");
        agent.password = "x";
        AgentInfoBLL.InsertData(agent);
        string id = AgentInfoBLL.GetList(new AgentInfoModel()).Tables["ds"].Select("agentName='" + agent.agentName + "'")[0]["id"].ToString();

        SiteClient site = Admin();
        Assert.Contains(agent.agentName, site.Get("/admin/admin_AgentList.aspx"));
        site.Get("/admin/admin_AgentInfo.aspx?type=up&agentID=" + id);
        site.PostBack("btn_Submit", "txtName", "张三", "txtQQ", "12345", "dropBankType", "招商银行");
        Assert.Contains("修改成功", site.Html);
        // the page it sends back to shows the saved profile
        string back = System.Text.RegularExpressions.Regex.Match(site.Html, "href=\"(admin_AgentInfo[^\"]*)\"").Groups[1].Value;
        site.Get(back);
        Assert.Equal("张三", site.Form()["txtName"]);
        Assert.Equal("招商银行", site.Form()["dropBankType"]);
    }

    [Fact]
    public void MerchantRateIsSetPerChannel()
    {
        UserInfoModel user = new UserInfoModel();
        user.userName = Unique("usr");
        user.password = "pw";
        int userId = UserInfoBLL.InsertData(user);
        user.id = userId;
        DataTable rates = UserInfoBLL.GetUserPrice(user).Tables[0];

        SiteClient site = Admin();
        site.Get("/admin/admin_UserSetPrice.aspx?id=" + userId);
        site.PostBack("btnSetPrice", "repList$ctl01$txtBili", "12", "repList$ctl02$txtBili", "1000"); // ctl00 is the header
        Assert.Contains("设置成功", site.Html);
        Assert.Contains(rates.Rows[1]["pname"].ToString(), site.Html); // above cost: refused and named

        DataTable after = UserInfoBLL.GetUserPrice(user).Tables[0];
        Assert.Equal(12f, Convert.ToSingle(after.Rows[0]["percentage"]));
        Assert.False(UserPriceBLL.Exists(new UserPriceModel { userID = userId, pID = Convert.ToInt32(rates.Rows[1]["id"]) }));
    }

    [Fact]
    public void GatewayCredentialsLoadAndSave()
    {
        string customer = Unique("kb");
        SiteClient site = Admin();
        site.Get("/admin/Admin_SetInterface.aspx");
        string old = site.Form()["txtKbUser"];
        site.PostBack("btnSetKb", "txtKbUser", customer, "txtKbKey", "k1");
        Assert.Contains("设置成功", site.Html);
        site.Get("/admin/Admin_SetInterface.aspx");
        Assert.Equal(customer, site.Form()["txtKbUser"]);
        Assert.Equal("k1", site.Form()["txtKbKey"]);
        Assert.Equal("14", site.Form()["HidKb"]);
        site.PostBack("btnSetKb", "txtKbUser", old, "txtKbKey", "");
    }

    [Fact]
    public void SiteSettingsAreSaved()
    {
        SiteClient site = Admin();
        site.Get("/admin/admin_sysconfig.aspx");
        string old = site.Form()["kef1"];
        string qq = new Random().Next(10000, 99999).ToString();
        site.PostBack("dosubmit", "kef1", qq);
        Assert.Contains("修改系统配置成功", site.Html);
        Assert.Equal(qq, SysBLL.getSiteFenliuUrllist(13));
        site.Get("/admin/admin_sysconfig.aspx");
        site.PostBack("dosubmit", "kef1", old);
    }
}
