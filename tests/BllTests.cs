/*
 * Exercises the business-logic and data classes against a live database: each test writes its own
 * rows through them and reads the results back, mostly through the same layer. Test data is kept
 * apart by GUID-suffixed names from Unique or by random ids of at least 1000000, so no table needs
 * clearing first. NewUser inserts through UserInfoBLL and returns the value that the other tests
 * use as the user's id. Scalar runs raw SQL through DAL, binding its arguments to @p0, @p1 and so
 * on in order, for checks the business classes do not offer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemBLL.Admin;
using SystemBLL.Agent;
using SystemBLL.Game;
using SystemBLL.Messageboard;
using SystemBLL.Order;
using SystemBLL.Pay;
using SystemBLL.Sys;
using SystemBLL.Template;
using SystemBLL.User;
using SystemDAL;
using SystemModel.Admin;
using SystemModel.Agent;
using SystemModel.Game;
using SystemModel.Messageboard;
using SystemModel.Order;
using SystemModel.Sys;
using SystemModel.Template;
using SystemModel.User;
using Xunit;

// The BLL on the real MariaDB through the SQL Server stand-in provider (tests/App.config).
public class BllTests
{
    /// <summary>
    /// Appends the first 10 hex digits of a dash-free GUID, so Unique("adm") gives a 13-character
    /// name. A repeat across runs is unlikely, so lookups by name find only this test's row.
    /// </summary>
    static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    /// <summary>
    /// Builds a minimal user with a fixed password. parentId links the user to an agent, and the
    /// tests that need no agent pass 0.
    /// </summary>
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
        admin.password = "7F146E9F4B353279B90C174876A6F1F8";
        admin.lastIP = "127.0.0.1";
        admin.lastTime = DateTime.Now;
        admin.limit = "1,2,3";
        admin.remark = "";
        // Here InsertData returns the number of affected rows, 1 for one admin.
        Assert.Equal(1, AdminInfoBLL.InsertData(admin));

        Assert.True(AdminInfoBLL.Exists(admin.userName));
        // Login returns its rows in table "ds", and exactly one row means the name and password
        // matched one admin.
        Assert.Single(AdminInfoBLL.Login(admin).Tables["ds"].Rows);
        // An empty model lists every admin, and the filtering happens in DataTable.Select. The
        // Unique name holds only letters and hex digits, so it needs no quote escaping inside the
        // expression.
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
        // A random agent id of at least 1000000 makes it unlikely that earlier rows share it, so
        // only these three news rows match the filter.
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
        // Three rows match but 2 are asked for, so exactly 2 must come back.
        Assert.Equal(2, NewsInfoBLL.GetListNews(filter, 2).Tables["ds"].Rows.Count);
    }

    [Fact]
    public void IsNullSumIsZeroWithoutRows()
    {
        OrderModel order = new OrderModel();
        // No orders exist for user int.MaxValue, so the sum must come back as 0 rather than
        // DBNull, which Convert.ToDecimal would reject.
        order.userID = int.MaxValue;
        Assert.Equal(0m, Convert.ToDecimal(OrderBLL.GetSettlementMoney(order)));
    }

    [Fact]
    public void LikeSearchConcatenatesTheKeyword()
    {
        string name = Unique("kw");
        NewUser(name, 0);
        UserInfoModel filter = new UserInfoModel();
        // For "kw" plus 10 hex digits, characters 3 to 8 come from the middle of the name. It
        // matches only if the search looks for the keyword anywhere in the name, not just at its
        // start.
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
        // The user was registered today, so a range starting today finds it.
        filter.regDateFrom = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Single(UserInfoBLL.SearchUserList(filter).Tables["ds"].Rows);
        // The range now ends yesterday, so today's registration falls outside it and nothing
        // matches.
        filter.regDateTo = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        Assert.Empty(UserInfoBLL.SearchUserList(filter).Tables["ds"].Rows);
    }

    [Fact]
    public void AgentIncomeIsGroupedByDay()
    {
        AgentInfoModel agent = new AgentInfoModel();
        agent.agentName = Unique("agt");
        Assert.Equal(1, AgentInfoBLL.InsertData(agent));
        // GetList filters by the unique agentName, so Rows[0] is the agent just inserted.
        int agentId = Convert.ToInt32(AgentInfoBLL.GetList(agent).Tables["ds"].Rows[0]["id"]);
        int userId = NewUser(Unique("au"), agentId);
        // Two orders on one day and one on the next, each worth 2, are expected to form two day
        // groups.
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
        // The later day comes first. CountDate is compared as a yyyy-MM-dd string.
        Assert.Equal("2024-03-06", days.Rows[0]["CountDate"]);
        // The earlier day holds two orders, so 2 + 2 = 4.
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
        // Yesterday's record does not satisfy Exists, which is expected to look at today's date.
        Assert.False(ReckoningBLL.Exists(reckoning));
        reckoning.date = DateTime.Now;
        ReckoningBLL.InsertData(reckoning);
        // The same user and type, now dated today, is found.
        Assert.True(ReckoningBLL.Exists(reckoning));
    }

    static object Scalar(string sql, params object[] args)
    {
        SqlParameter[] pars = new SqlParameter[args.Length];
        for (int i = 0; i < args.Length; i++) pars[i] = new SqlParameter("@p" + i, args[i]);
        return DAL.ExecuteScalar(sql, pars);
    }

    [Fact]
    public void GameIsReadBackEditedAndCountedInItsGroup()
    {
        int userId = NewUser(Unique("gu"), 0);
        GroupsModel group = new GroupsModel();
        group.userID = userId;
        group.groupName = Unique("g");
        GroupsBLL.InsertData(group);
        // The user is new, so the only group with this userID is the one just inserted.
        int groupId = Convert.ToInt32(Scalar("select id from groups where userID=@p0", userId));

        GameInfoModel game = new GameInfoModel();
        game.gameName = Unique("s");
        game.gameType = 1;
        game.userID = userId;
        // The group id is stored between commas, for example ",17,".
        game.groupid = "," + groupId + ",";
        game.Version = 1;
        game.yuanbao = 7;
        game.Jfb = 3;
        game.Name1 = "n1";
        game.Address1 = "a1";
        game.Name2 = "n2";
        game.Address2 = "a2";
        game.npcCoordinates = "10,20";
        // This InsertData returns the new game's id, which GetModel then reads by.
        int gameId = GameInfoDLL.InsertData(game);
        GameInfoModel read = GameInfoDLL.GetModel(gameId);
        // The fields are compared as one array, so a failure shows all seven values together.
        Assert.Equal(new object[] { 1, 7, 3, "n1", "a1", "n2", "a2" },
            new object[] { read.Version, read.yuanbao, read.Jfb, read.Name1, read.Address1, read.Name2, read.Address2 });
        read.npcCoordinates = "30,40";
        // The update changes only the coordinates. The next two asserts check that the new value
        // is saved and that yuanbao keeps its 7.
        Assert.Equal(1, GameInfoDLL.UpdateData(read));
        Assert.Equal("30,40", GameInfoDLL.GetModel(gameId).npcCoordinates);
        Assert.Equal(7, GameInfoDLL.GetModel(gameId).yuanbao);

        OrderModel order = new OrderModel();
        order.userID = userId;
        order.gameID = gameId;
        order.orderNo = Unique("o");
        order.status = 1;
        order.price = 12.5m;
        OrderBLL.InsertData(order);
        GameInfoModel filter = new GameInfoModel();
        filter.userID = userId;
        // The user has one group and one order of 12.5, so the first row must be that group with
        // count 1 and price 12.5.
        DataRow row = GameInfoDLL.GroupStatistics(filter).Tables[0].Rows[0];
        Assert.Equal(groupId, Convert.ToInt32(row["id"]));
        Assert.Equal(1, Convert.ToInt32(row["countOrder"]));
        Assert.Equal(12.5m, Convert.ToDecimal(row["price"]));
    }

    [Fact]
    public void ChannelIsReadWithItsRates()
    {
        // Reads row 1 of payList directly and requires it to exist. Its values, converted with
        // Convert.ToSingle, are what the model must hold.
        DataRow row = DAL.ExecuteDataSet("select percentage,agentPercentage,cost from payList where id=1").Tables[0].Rows[0];
        PayListModel channel = PayListDLL.GetModel(1);
        Assert.Equal(Convert.ToSingle(row["percentage"]), channel.percentage);
        Assert.Equal(Convert.ToSingle(row["agentPercentage"]), channel.agentPercentage);
        Assert.Equal(Convert.ToSingle(row["cost"]), channel.cost);
        // A nonzero cost shows the value was read from the row rather than left at the model's
        // default.
        Assert.NotEqual(0f, channel.cost);
    }

    [Fact]
    public void ShareDeleteWithoutIdsDeletesNothing()
    {
        ShareGameModel share = new ShareGameModel();
        share.gameID = new Random().Next(1000000, int.MaxValue);
        share.groupID = 1;
        ShareGameBll.InsertData(share);
        ShareGameModel none = new ShareGameModel();
        none.gameID = 0;
        none.groupID = 0;
        // Both ids are 0, and the share inserted above must survive this delete.
        ShareGameBll.DeleteData(none);
        Assert.True(ShareGameBll.Exists(share));
        // Deleting with the real ids removes exactly that one row.
        Assert.Equal(1, ShareGameBll.DeleteData(share));
    }

    [Fact]
    public void InsertsReturnTheNewIdAndTheRecordIsFoundByIt()
    {
        // Two rounds are run, so each insert must return the id of its own new row, which the
        // reads by id then confirm.
        for (int i = 0; i < 2; i++)
        {
            AwardModel award = new AwardModel();
            award.gameID = new Random().Next(1000000, int.MaxValue);
            award.pid = 4;
            int awardId = AwardInfoBLL.InsertData(award);
            Assert.Equal(award.gameID, Convert.ToInt32(Scalar("select gameID from award where id=@p0", awardId)));

            MessageboardModel message = new MessageboardModel();
            message.gamepassport = Unique("mp");
            message.detaileddescription = "d";
            int messageId = MessageboardBLL.AddMessage(message);
            Assert.Equal(message.gamepassport, MessageboardBLL.GetMessageModel(messageId).gamepassport);
            message.id = messageId;
            message.state = 1;
            Assert.True(MessageboardBLL.UpdateMessage(message));
            Assert.Equal(1, MessageboardBLL.GetMessageModel(messageId).state);
        }

        TemplateModel template = new TemplateModel();
        template.TemplateName = Unique("t");
        // Temp_Add returns the new id. Exists holds until Temp_Delete and fails after it.
        int templateId = TemplateBLL.Temp_Add(template);
        Assert.Equal(template.TemplateName, TemplateBLL.Temp_GetModel(templateId).TemplateName);
        Assert.True(TemplateBLL.Temp_Exists(templateId));
        Assert.True(TemplateBLL.Temp_Delete(templateId));
        Assert.False(TemplateBLL.Temp_Exists(templateId));

        TemplateSQLModel sqlTemplate = new TemplateSQLModel();
        sqlTemplate.templatename = Unique("ts");
        int sqlTemplateId = TemplateSQLBLL.Add(sqlTemplate);
        Assert.Equal(sqlTemplate.templatename, TemplateSQLBLL.GetModel(sqlTemplateId).templatename);
    }

    [Fact]
    public void MembersWithoutDeductionAreListedWithTheirId()
    {
        AgentInfoModel agent = new AgentInfoModel();
        agent.agentName = Unique("agt");
        AgentInfoBLL.InsertData(agent);
        int agentId = Convert.ToInt32(AgentInfoBLL.GetList(agent).Tables["ds"].Rows[0]["id"]);
        int userId = NewUser(Unique("du"), agentId);
        DeductionOrderModel filter = new DeductionOrderModel();
        filter.agentID = agentId;
        // The new agent has one member and no deductions, so the first row must be that user.
        DataRow row = DeductionOrderBLL.GetUserDeduction(filter).Tables["ds"].Rows[0];
        Assert.Equal(userId, Convert.ToInt32(row["userID"]));
    }

    [Fact]
    public void OrdersAreListedSettledAndUpdated()
    {
        int userId = NewUser(Unique("ou"), 0);
        OrderModel order = new OrderModel();
        order.userID = userId;
        order.orderNo = Unique("o");
        order.status = 1;
        order.state = 0;
        order.agentState = 0;
        order.createDate = DateTime.Now.AddDays(-1);
        OrderBLL.InsertData(order);
        order.orderNo = Unique("o");
        order.createDate = DateTime.Now;
        // The same model is reused with a new orderNo and today's date, so order.orderNo now holds
        // the second order's number.
        OrderBLL.InsertData(order);

        OrderModel filter = new OrderModel();
        filter.userID = userId;
        filter.status = 88;
        // The list must put the later order first.
        Assert.Equal(order.orderNo, OrderBLL.GetOrderList(filter).Tables["ds"].Rows[0]["orderNo"]);

        OrderModel settle = new OrderModel();
        settle.userID = userId;
        settle.state = 1;
        settle.agentState = 1;
        Assert.Equal(1, OrderBLL.OrderSettlement(settle));

        OrderModel update = new OrderModel();
        update.orderNo = order.orderNo;
        update.status = 0;
        update.state = 2;
        update.agentState = 2;
        Assert.Equal(1, OrderBLL.UpdateOrderState(update));
        // Ordered by id, Rows[1] is the second order, the one updated by its orderNo above.
        DataRow row = DAL.ExecuteDataSet("select status,state,agentState from orders where userID=@p0 order by id", new[] { new SqlParameter("@p0", userId) }).Tables[0].Rows[1];
        Assert.Equal(new[] { 0, 2, 2 }, new[] { Convert.ToInt32(row["status"]), Convert.ToInt32(row["state"]), Convert.ToInt32(row["agentState"]) });
    }

    [Fact]
    public void GatewayKeyIsStoredAsGiven()
    {
        int id = new Random().Next(1000000, int.MaxValue);
        // The gateway row is inserted directly because UpdateData needs an existing row. It is
        // deleted at the end.
        Scalar("insert into interface(id,pType) values(@p0,'bll')", id);
        InterfaceModel gateway = new InterfaceModel();
        gateway.id = id;
        gateway.customerID = "1001";
        // The key contains "==" and "--", and the read-back must return it unchanged.
        gateway.sKey = "k2x==a--b";
        InterfaceBLL.UpdateData(gateway);
        InterfaceModel filter = new InterfaceModel();
        filter.id = id;
        Assert.Equal("k2x==a--b", InterfaceBLL.GetList(filter).Tables["ds"].Rows[0]["sKey"]);
        Scalar("delete from interface where id=@p0", id);
    }

    [Fact]
    public void SettlementPaymentKeepsItsCents()
    {
        ClearingRecordModel record = new ClearingRecordModel();
        record.types = 1;
        record.userID = NewUser(Unique("cr"), 0);
        // Two decimal places are used so the exact decimal comparison below shows that the cents
        // survive storage.
        record.payMoney = 12345.67m;
        ClearingRecordBLL.InsertData(record);
        ClearingRecordModel filter = new ClearingRecordModel();
        filter.types = 1;
        filter.userID = record.userID;
        Assert.Equal(12345.67m, Convert.ToDecimal(ClearingRecordBLL.GetList(filter).Tables["ds"].Rows[0]["payMoney"]));
    }
}
