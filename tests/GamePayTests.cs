using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

// GamePay (003_GamePay) run as its exe under Xvfb (:99) with a config.ini written here, talking to the
// running site: a merchant, a template and a partition are put in the database; the site's pages,
// its GetService.asmx and its messages drive GamePay, and the files it writes are read where Mono puts
// the Windows game path (file names with backslashes in GamePay's working directory).
public class GamePayFixture : IDisposable
{
    public readonly string UserName = "gp" + Guid.NewGuid().ToString("N").Substring(0, 10);
    public readonly string Key = Guid.NewGuid().ToString("N");
    public readonly string GamePath = @"D:\gp" + Guid.NewGuid().ToString("N").Substring(0, 6) + @"\Mir200\Envir";
    public int UserId, TempletId, GameId;
    public GamePayInstance On, NoBf;
    Process xvfb;

    public GamePayFixture()
    {
        if (!File.Exists(Path.Combine(Path.GetTempPath(), ".X11-unix", "X99")))
        {
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":99 -screen 0 1024x768x24") { UseShellExecute = false });
            Thread.Sleep(2000);
        }
        UserId = Db.Id("insert into users(userName,password,state,secretkey,regTime) values(@a,'pw',1,@b,now())", UserName, Key);
        // 元宝 1:100, 附加 and 积分 on, one equipment gift at 100
        TempletId = Db.Id("insert into Template(UserId,TemplateName,gametype,CurrencyName,NPCName,NPCCoordinate,RechargeProportion,IsPresentation,ShowName,ScriptName,ReProportion,IsIntegration,InProportion,name1,address1,name2,address2,IsIncentivegift,Incentivegift,tiqunum) values(@a,'gp',1,'元宝','充值使者','3:330,330',100,1,0,'GAMEDIAMOND',10,1,1,'jf','..\\jf.txt','yb','..\\yb.txt',1,'100,1,屠龙',1)", UserId);
        On = new GamePayInstance(this, "1");
        NoBf = new GamePayInstance(this, "0");
        GameId = NewGame(On.Port);
    }

    public int NewGame(int port)
    {
        return Db.Id("insert into games(gameName,gameType,userID,host,port,gamePath,TempletID,createDate,yuanbao) values('一区',1,@a,'127.0.0.1',@b,@c,@d,now(),100)", UserId, port, GamePath, TempletId);
    }

    AppDomain soapDomain;

    /// <summary>GamePay's own proxy of GetService.asmx, in a domain of its own: under Mono the web services
    /// client switches the domain's configuration to the web one, where the connection string is gone.</summary>
    public ServiceCall Service()
    {
        if (soapDomain == null) soapDomain = AppDomain.CreateDomain("soap", null, AppDomain.CurrentDomain.SetupInformation);
        return (ServiceCall)soapDomain.CreateInstanceAndUnwrap(typeof(ServiceCall).Assembly.FullName, typeof(ServiceCall).FullName);
    }

    /// <summary>The signature both sides compute: md5(secretkey + userName), lowercase hex.</summary>
    public string Sign(string key)
    {
        StringBuilder sb = new StringBuilder();
        foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key + UserName))) sb.Append(b.ToString("x2"));
        return sb.ToString();
    }

    /// <summary>A merchant session on the site (sign-in through the header control, reading the captcha).</summary>
    public SiteClient Merchant()
    {
        SiteClient site = new SiteClient();
        for (int tries = 0; tries < 4; tries++)
        {
            site.Get("/Default.aspx");
            string code = site.ReadCaptcha();
            site.PostBack("HeadUserControl1$BtnLogin", "HeadUserControl1$txtUserName", UserName, "HeadUserControl1$txtPass", "pw", "HeadUserControl1$txtCheckCode", code);
            if (SiteClient.Alert(site.Html) != "验证码不正确！") break;
        }
        return site;
    }

    public void Dispose()
    {
        On.Dispose();
        NoBf.Dispose();
        if (xvfb != null) { try { xvfb.Kill(); } catch { } }
        if (soapDomain != null) AppDomain.Unload(soapDomain);
    }
}

public class ServiceCall : MarshalByRefObject
{
    static GamePay.siteServices.GetService Proxy()
    {
        return new GamePay.siteServices.GetService { Url = SiteClient.BaseUrl + "GetService.asmx" };
    }

    /// <summary>getGameList's msg, and the listed ids as ",1,2,".</summary>
    public string GameList(string userid, string key, string ip, out string ids)
    {
        string msg = "";
        DataSet ds = Proxy().getGameList(userid, key, ip, ref msg);
        ids = ",";
        if (ds != null) foreach (DataRow dr in ds.Tables[0].Rows) ids += dr["id"] + ",";
        return msg;
    }

    public string InstallInfo(string userid, string key, int gameId, out string msg)
    {
        msg = "";
        return Proxy().getInstallGameInfo(userid, key, gameId, ref msg);
    }
}

/// <summary>One GamePay.exe in a directory of its own (exe, config.ini, and the game's MerChant.txt).</summary>
public class GamePayInstance : IDisposable
{
    public readonly int Port;
    public readonly string Dir, RunDir;
    readonly string gamePath;
    readonly Process process;

    public GamePayInstance(GamePayFixture f, string bufa)
    {
        gamePath = f.GamePath;
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Dir = Path.Combine(Path.GetTempPath(), "gamepay-" + Guid.NewGuid().ToString("N"));
        RunDir = Path.Combine(Dir, "run");
        Directory.CreateDirectory(RunDir);
        File.Copy(typeof(GamePay.frmMain).Assembly.Location, Path.Combine(Dir, "GamePay.exe"));
        File.WriteAllText(Path.Combine(Dir, "config.ini"), "[config]\r\nport=" + Port + "\r\nkey=" + f.Key + "\r\nuserid=" + f.UserName
            + "\r\nipaddress=127.0.0.1\r\nweburl=" + SiteClient.BaseUrl + "\r\nbufa=" + bufa + "\r\n");
        File.WriteAllText(GameFile("MerChant.txt"), "");
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "GamePay.exe") + "\"") { UseShellExecute = false, WorkingDirectory = RunDir };
        psi.EnvironmentVariables["DISPLAY"] = ":99";
        psi.EnvironmentVariables.Remove("MONO_IOMAP");
        process = Process.Start(psi);
        for (int i = 0; i < 60; i++)
        {
            try { using (TcpClient c = new TcpClient("127.0.0.1", Port)) { } return; }
            catch (SocketException) { Thread.Sleep(500); }
        }
        throw new Exception("GamePay did not start listening on " + Port);
    }

    /// <summary>Where Mono puts the game path's file (gamePath + "\" + relative, in the working directory).</summary>
    public string GameFile(string relative)
    {
        return Path.Combine(RunDir, gamePath + "\\" + relative);
    }

    /// <summary>Sends one message as the site's senders do and returns GamePay's reply.</summary>
    public string Send(string message)
    {
        using (TcpClient c = new TcpClient("127.0.0.1", Port))
        {
            NetworkStream ns = c.GetStream();
            ns.ReadTimeout = 15000;
            byte[] data = Encoding.UTF8.GetBytes(message);
            ns.Write(data, 0, data.Length);
            byte[] buf = new byte[16];
            int n = ns.Read(buf, 0, buf.Length);
            return Encoding.UTF8.GetString(buf, 0, n);
        }
    }

    /// <summary>Waits (GamePay replies before it writes) for a game file to contain the text.</summary>
    public string WaitFor(string relative, string text)
    {
        string path = GameFile(relative), content = "";
        for (int i = 0; i < 60; i++)
        {
            if (File.Exists(path))
            {
                content = File.ReadAllText(path);
                if (content.Contains(text)) break;
            }
            Thread.Sleep(250);
        }
        return content;
    }

    public void Dispose()
    {
        try { process.Kill(); } catch { }
        try { Directory.Delete(Dir, true); } catch { }
    }
}

static class Db
{
    static readonly string connectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;

    static MySqlCommand Command(MySqlConnection con, string sql, object[] values)
    {
        MySqlCommand cmd = new MySqlCommand(sql, con);
        for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@" + (char)('a' + i), values[i]);
        return cmd;
    }

    public static object Scalar(string sql, params object[] values)
    {
        using (MySqlConnection con = new MySqlConnection(connectionString))
        {
            con.Open();
            return Command(con, sql, values).ExecuteScalar();
        }
    }

    public static int Id(string sql, params object[] values)
    {
        return Convert.ToInt32(Scalar(sql + ";select last_insert_id()", values));
    }
}

public class GamePayTests : IClassFixture<GamePayFixture>
{
    readonly GamePayFixture f;

    public GamePayTests(GamePayFixture fixture)
    {
        f = fixture;
    }

    string NewOrder(int gameId, string player)
    {
        string orderNo = "GP" + Guid.NewGuid().ToString("N").Substring(0, 16);
        Db.Scalar("insert into orders(userID,gameID,gameUser,orderNo,status,clientstate,price,totoalprice,type,createDate) values(@a,@b,@c,@d,1,0,123,123,'网银支付',now())", f.UserId, gameId, player, orderNo);
        return orderNo;
    }

    [Fact]
    public void InstallFromTheSitesInstallInfoWritesScriptsNpcAndMerChantLine()
    {
        string msg;
        string install = f.Service().InstallInfo(f.UserName, f.Key, f.GameId, out msg);
        Assert.Equal("ok", msg);

        Assert.Equal("1", f.On.Send(install));
        Assert.Contains("GAMEGOLD + 100", f.On.WaitFor(@"QuestDiary\HF元宝\hf.txt", "GAMEGOLD + 100"));
        Assert.Contains("屠龙", f.On.WaitFor(@"QuestDiary\HF装备\hf.txt", "屠龙"));
        Assert.Contains(@"#CALL [\HF积分\hf.txt] @领取积分", f.On.WaitFor(@"Market_Def\充值使者-3.txt", "#CALL"));
        Assert.Contains("充值使者 3 330 330 充值使者 0 12 0 0 0 0 10", f.On.WaitFor("MerChant.txt", "充值使者"));
    }

    [Fact]
    public void ServersPageDeletesThePartitionAndTellsGamePay()
    {
        int gameId = f.NewGame(f.On.Port);
        SiteClient site = f.Merchant();
        site.Get("/UserApp/servers.aspx?action=del&gameid=" + gameId);
        Assert.Equal("删除成功", SiteClient.Alert(site.Html));
        Assert.Null(Db.Scalar("select id from games where id=@a", gameId));
        // GamePay still answers after the delete request
        Assert.Equal("0", f.On.Send("ping"));
    }

    [Fact]
    public void UserBfDeliversTheOrderIntoTheAmountFiles()
    {
        string player = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string orderNo = NewOrder(f.GameId, player);
        SiteClient site = f.Merchant();
        site.Get("/UserApp/userBf.aspx?orderNo=" + orderNo + "&url=orders.aspx");
        Assert.Equal("补发成功！", SiteClient.Alert(site.Html));

        // 123 → 100 + 20 + 3 in 元宝, 附加 and 积分
        Assert.Contains(player, f.On.WaitFor(@"QuestDiary\HF元宝\100.txt", player));
        Assert.Contains(player, f.On.WaitFor(@"QuestDiary\HF元宝\3.txt", player));
        Assert.Contains(player, f.On.WaitFor(@"QuestDiary\HF积分\20.txt", player));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select clientstate from orders where orderNo=@a", orderNo)));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select state from YbState where orderNo=@a", orderNo)));
    }

    [Fact]
    public void GetServiceListsTheMerchantsPartitionsAndRefusesAWrongKey()
    {
        string ids;
        Assert.Equal("OK", f.Service().GameList(f.UserName, f.Key, "127.0.0.1", out ids));
        Assert.Contains("," + f.GameId + ",", ids);

        Assert.Equal("用户名或密钥错误", f.Service().GameList(f.UserName, "wrong", "127.0.0.1", out ids));
    }

    [Fact]
    public void MessageWithWrongKeyOrSignatureIsRefusedWithZero()
    {
        Assert.Equal("0", f.On.Send(f.Key + "^" + f.GamePath + "^delete^" + f.Sign("other")));
        Assert.Equal("0", f.On.Send("other^" + f.GamePath + "^delete^" + f.Sign(f.Key)));
    }

    [Fact]
    public void GmResendIsRefusedWithTwoWhenBufaIsDisabled()
    {
        // the message ~/UserApp/sendMoneyPage.aspx sends
        string gm = f.Key + "^" + f.GamePath + "^gm1^10^10^10^10^1^GM补发^" + f.Sign(f.Key) + "^一区";
        Assert.Equal("2", f.NoBf.Send(gm));
    }

    [Fact]
    public void UndeliveredOrderStaysUndeliveredAndIsLoggedAsFailed()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int closedPort = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        string orderNo = NewOrder(f.NewGame(closedPort), "nobody");
        SiteClient site = f.Merchant();
        site.Get("/UserApp/userBf.aspx?orderNo=" + orderNo + "&url=orders.aspx");
        Assert.Equal("补发失败！", SiteClient.Alert(site.Html));
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select clientstate from orders where orderNo=@a", orderNo)));
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select state from YbState where orderNo=@a", orderNo)));
    }
}
