using System;
using System.Data;
using SystemBLL.Admin;
using SystemBLL.Agent;
using SystemBLL.Order;
using SystemBLL.Sys;
using SystemBLL.User;
using SystemModel.Admin;
using SystemModel.Agent;
using SystemModel.Order;
using SystemModel.Sys;
using SystemModel.User;
using Xunit;

// The BLL on the real MariaDB through the SQL Server stand-in provider (tests/App.config).
public class BllTests
{
    static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    static int NewUser(string userName, int parentId)
    {
        UserInfoModel user = new UserInfoModel();
        user.userName = userName;
        user.password = "pw";
        user.parentId = parentId;
        return UserInfoBLL.InsertData(user);
    }

    [Fact]
    public void AdminIsAddedAndSignsIn()
    {
        AdminInfoModel admin = new AdminInfoModel();
        admin.userName = Unique("adm");
        admin.password = "7FEF6171469E80D32C0559F88B377245";
        admin.lastIP = "127.0.0.1";
        admin.lastTime = DateTime.Now;
        admin.limit = "1,2,3";
        admin.remark = "";
        Assert.Equal(1, AdminInfoBLL.InsertData(admin));

        Assert.True(AdminInfoBLL.Exists(admin.userName));
        Assert.Single(AdminInfoBLL.Login(admin).Tables["ds"].Rows);
        DataRow[] rows = AdminInfoBLL.GetList(new AdminInfoModel()).Tables["ds"].Select("userName='" + admin.userName + "'");
        Assert.Equal("1,2,3", rows[0]["limit"]);
    }

    [Fact]
    public void IdentityInsertReturnsTheNewId()
    {
        string name = Unique("usr");
        int id = NewUser(name, 0);
        Assert.True(id > 0);
        // GetModel reads it back with "select top 1"
        Assert.Equal(name, UserInfoBLL.GetModel(id).userName);
    }

    [Fact]
    public void TopNLimitsTheList()
    {
        int agentId = new Random().Next(1000000, int.MaxValue);
        for (int i = 0; i < 3; i++)
        {
            NewsInfoModel news = new NewsInfoModel();
            news.agentID = agentId;
            news.typeID = 2;
            news.title = "t" + i;
            Assert.Equal(1, NewsInfoBLL.InsertData(news));
        }
        NewsInfoModel filter = new NewsInfoModel();
        filter.agentID = agentId;
        filter.typeID = 2;
        Assert.Equal(2, NewsInfoBLL.GetListNews(filter, 2).Tables["ds"].Rows.Count);
    }

    [Fact]
    public void IsNullSumIsZeroWithoutRows()
    {
        OrderModel order = new OrderModel();
        order.userID = int.MaxValue;
        Assert.Equal(0m, Convert.ToDecimal(OrderBLL.GetSettlementMoney(order)));
    }

    [Fact]
    public void LikeSearchConcatenatesTheKeyword()
    {
        string name = Unique("kw");
        NewUser(name, 0);
        UserInfoModel filter = new UserInfoModel();
        filter.userName = name.Substring(3, 6);
        Assert.Single(UserInfoBLL.GetNotPayUser(filter).Tables["ds"].Rows);
    }

    [Fact]
    public void DateRangeAppendsTheTimeOfDay()
    {
        string name = Unique("reg");
        NewUser(name, 0);
        UserInfoModel filter = new UserInfoModel();
        filter.userName = name;
        filter.regDateFrom = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Single(UserInfoBLL.SearchUserList(filter).Tables["ds"].Rows);
        filter.regDateTo = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        Assert.Empty(UserInfoBLL.SearchUserList(filter).Tables["ds"].Rows);
    }

    [Fact]
    public void AgentIncomeIsGroupedByDay()
    {
        AgentInfoModel agent = new AgentInfoModel();
        agent.agentName = Unique("agt");
        Assert.Equal(1, AgentInfoBLL.InsertData(agent));
        int agentId = Convert.ToInt32(AgentInfoBLL.GetList(agent).Tables["ds"].Rows[0]["id"]);
        int userId = NewUser(Unique("au"), agentId);
        foreach (string date in new[] { "2024-03-05 10:00:00", "2024-03-05 23:00:00", "2024-03-06 01:00:00" })
        {
            OrderModel order = new OrderModel();
            order.userID = userId;
            order.orderNo = Unique("o");
            order.status = 1;
            order.state = 0;
            order.agentState = 0;
            order.agentPrice = 2;
            order.createDate = DateTime.Parse(date);
            OrderBLL.InsertData(order);
        }
        AgentInfoModel filter = new AgentInfoModel();
        filter.id = agentId;
        DataTable days = AgentInfoBLL.GetDayCountAgent(filter).Tables["ds"];
        Assert.Equal(2, days.Rows.Count);
        Assert.Equal("2024-03-06", days.Rows[0]["CountDate"]);
        Assert.Equal(4m, Convert.ToDecimal(days.Rows[1]["CountAgentPrice"]));
    }

    [Fact]
    public void DateDiffDayMatchesToday()
    {
        int userId = new Random().Next(1000000, int.MaxValue);
        ReckoningModel reckoning = new ReckoningModel();
        reckoning.userID = userId;
        reckoning.types = 1;
        reckoning.date = DateTime.Now.AddDays(-1);
        ReckoningBLL.InsertData(reckoning);
        Assert.False(ReckoningBLL.Exists(reckoning));
        reckoning.date = DateTime.Now;
        ReckoningBLL.InsertData(reckoning);
        Assert.True(ReckoningBLL.Exists(reckoning));
    }
}
