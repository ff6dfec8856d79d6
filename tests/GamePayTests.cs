using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

// GamePay run as its exe under Xvfb (:99) with a config.ini written here, talking to the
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
        // Xvfb exits at once when :99 is already served (a killed one's lock and socket it clears itself)
        xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":99 -screen 0 1024x768x24") { UseShellExecute = false, RedirectStandardError = true });
        Thread.Sleep(2000);
        Environment.SetEnvironmentVariable("DISPLAY", ":99");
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

    AppDomain formsDomain;

    /// <summary>GamePay's own forms in this process, in a domain of their own: under Mono the web services
    /// client switches the domain's configuration to the web one, where the connection string is gone.</summary>
    public GamePayForms Forms()
    {
        if (formsDomain == null) formsDomain = AppDomain.CreateDomain("gamepay", null, AppDomain.CurrentDomain.SetupInformation);
        return (GamePayForms)formsDomain.CreateInstanceAndUnwrap(typeof(GamePayForms).Assembly.FullName, typeof(GamePayForms).FullName);
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A config.ini as GamePay's config dialog writes it, in a new directory; returns its path.</summary>
    public string Config(int port, string key, string bufa)
    {
        string dir = Path.Combine(Path.GetTempPath(), "gamepay-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "config.ini"), "[config]\r\nport=" + port + "\r\nkey=" + key + "\r\nuserid=" + UserName
            + "\r\nipaddress=127.0.0.1\r\nweburl=" + SiteClient.BaseUrl + "\r\nbufa=" + bufa + "\r\n");
        return Path.Combine(dir, "config.ini");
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
        // the forms keep their X connection to the end of the process (unloading their domain crashes in
        // Mono's WinForms finalizers): neither the domain nor Xvfb is ended then
        if (formsDomain == null && !xvfb.HasExited) xvfb.Kill();
    }
}

/// <summary>GamePay's frmMain and frmConfig, shown on one UI thread (Application.Run), driven through
/// their menu items, buttons and handlers. GamePay keeps config.ini beside its exe (in this process the test
/// runner's directory), so each form is given the config.ini of a temp directory instead.</summary>
public class GamePayForms : MarshalByRefObject
{
    Form main;

    static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void SetField(object o, string name, object value)
    {
        o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    static Control host;

    /// <summary>Shows a form on the domain's one UI thread (Mono's WinForms is not safe with several) and
    /// returns once it is on screen, after running meanwhile (the modal boxes its Load shows).</summary>
    static Form Run(Func<Form> create, Action meanwhile = null)
    {
        if (host == null)
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() => { host = new Control(); IntPtr handle = host.Handle; ready.Set(); Application.Run(); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
        }
        Form form = null;
        ManualResetEvent shown = new ManualResetEvent(false);
        host.BeginInvoke((MethodInvoker)delegate { form = create(); form.Shown += delegate { shown.Set(); }; form.Show(); });
        if (meanwhile != null) meanwhile();
        if (!shown.WaitOne(30000)) throw new Exception(form + " was not shown");
        return form;
    }

    /// <summary>The first modal form other than the given one that is open, waited for.</summary>
    static Form Modal(Form other)
    {
        for (int i = 0; i < 300; i++)
        {
            Form box = null;
            host.Invoke((MethodInvoker)delegate { foreach (Form o in Application.OpenForms) if (o != other && o.Modal) box = o; });
            if (box != null) return box;
            Thread.Sleep(100);
        }
        throw new Exception("no modal form");
    }

    /// <summary>Opens frmMain with no config.ini: closes the message box its Load shows and returns its text,
    /// then fills in and saves the config dialog it opens after (writing the given config.ini) and waits
    /// for frmMain.</summary>
    public string FirstRun(string ini, string port, string key, string user, string ip, string weburl)
    {
        string text = null;
        main = Run(() => { GamePay.frmMain m = new GamePay.frmMain(); SetField(m, "inipath", ini); return m; }, () =>
        {
            Form box = Modal(null);
            text = (string)Field(box, "msgbox_text");
            host.Invoke((MethodInvoker)delegate { box.Close(); });
            Form dlg = Modal(box);
            host.Invoke((MethodInvoker)delegate { SetField(dlg, "ini", new GamePay.iniClass(ini)); });
            Save(dlg, port, key, user, ip, weburl);
        });
        return text;
    }

    /// <summary>The config dialog: fills its boxes, presses 保存 and closes the message box it shows.</summary>
    static void Save(Form dlg, string port, string key, string user, string ip, string weburl)
    {
        dlg.Invoke((MethodInvoker)delegate
        {
            ((TextBox)Field(dlg, "txtPort")).Text = port;
            ((TextBox)Field(dlg, "txtKey")).Text = key;
            ((TextBox)Field(dlg, "txtUserid")).Text = user;
            ((TextBox)Field(dlg, "txtIp")).Text = ip;
            ((TextBox)Field(dlg, "txtWebUrl")).Text = weburl;
        });
        dlg.BeginInvoke((MethodInvoker)delegate { ((Button)Field(dlg, "btnSave")).PerformClick(); });
        Form box = Modal(dlg);
        host.Invoke((MethodInvoker)delegate { box.Close(); });
    }

    /// <summary>Opens frmMain (its Load lists the partitions and starts the service).</summary>
    public void Open(string ini)
    {
        main = Run(() => { GamePay.frmMain m = new GamePay.frmMain(); SetField(m, "inipath", ini); return m; });
    }

    /// <summary>Clicks a menu item (btnStart, btnStop, btnClear, tsbtnSync); returns when its handler is done.</summary>
    public void Click(string item)
    {
        main.Invoke((MethodInvoker)delegate { ((ToolStripItem)Field(main, item)).PerformClick(); });
    }

    /// <summary>The Text of a control or status label (lblport, lblstate, txtMsg).</summary>
    public string Text(string name)
    {
        return (string)main.Invoke((Func<string>)(() => { object c = Field(main, name); return (string)c.GetType().GetProperty("Text").GetValue(c); }));
    }

    /// <summary>The partition tree as "name#id," per node.</summary>
    public string Tree()
    {
        return (string)main.Invoke((Func<string>)(() => { string s = ""; foreach (TreeNode n in ((TreeView)Field(main, "gameList")).Nodes) s += n.Text + "#" + n.Tag + ","; return s; }));
    }

    public void Check(int gameId)
    {
        main.Invoke((MethodInvoker)delegate { foreach (TreeNode n in ((TreeView)Field(main, "gameList")).Nodes) n.Checked = n.Tag.ToString() == gameId.ToString(); });
    }

    /// <summary>Stops the service and hides the form; it stays open, as GamePay's threads (partition list,
    /// logging) still call into it and a closed frmMain would make them throw.</summary>
    public void Close()
    {
        main.Invoke((MethodInvoker)delegate { if (((ToolStripItem)Field(main, "btnStop")).Enabled) Click("btnStop"); main.Hide(); });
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
        Port = GamePayFixture.FreePort();
        Dir = Path.GetDirectoryName(f.Config(Port, f.Key, bufa));
        RunDir = Path.Combine(Dir, "run");
        Directory.CreateDirectory(RunDir);
        File.Copy(typeof(GamePay.frmMain).Assembly.Location, Path.Combine(Dir, "GamePay.exe"));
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
        return Send(Port, message);
    }

    public static string Send(int port, string message)
    {
        using (TcpClient c = new TcpClient("127.0.0.1", port))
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

    /// <summary>Waits (GamePay answers an install before it writes) for a game file to contain the text.</summary>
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

    /// <summary>Polls (GamePay logs and lists from its own threads) until read() contains the text.</summary>
    static string Eventually(Func<string> read, string text)
    {
        string value = "";
        for (int i = 0; i < 75 && !(value = read()).Contains(text); i++) Thread.Sleep(200);
        return value;
    }

    [Fact]
    public void FirstRunAsksForTheSettingsThenMenuStartsInstallsStopsAndClears()
    {
        string ini = Path.Combine(Path.GetTempPath(), "gamepay-" + Guid.NewGuid().ToString("N"), "config.ini"), cwd = Environment.CurrentDirectory;
        Directory.CreateDirectory(Path.GetDirectoryName(ini));
        int port = GamePayFixture.FreePort();
        GamePayForms forms = f.Forms();
        Assert.Equal("您还没有设置端口密钥等连接信息，请进行设置", forms.FirstRun(ini, port.ToString(), f.Key, f.UserName, "127.0.0.1", SiteClient.BaseUrl));
        try
        {
            string config = File.ReadAllText(ini);
            Assert.Contains("port=" + port, config);
            Assert.Contains("key=" + f.Key, config);
            Assert.Contains("userid=" + f.UserName, config);
            Assert.Contains("bufa=1", config);
            Assert.Equal("禁用", forms.Text("lblstate"));
            forms.Click("btnStart");
            Assert.Equal("已启用", forms.Text("lblstate"));
            Assert.Equal(port.ToString(), forms.Text("lblport"));

            // an install fetches its NPC scripts from the site address the dialog set (files land in the working directory)
            Environment.CurrentDirectory = Path.GetDirectoryName(ini);
            File.WriteAllText(f.GamePath + "\\MerChant.txt", "");
            SiteClient site = f.Merchant();
            site.Get("/UserApp/CopyServer.aspx?id=" + f.GameId);
            site.DoPostBack("lbtnSubmit", "", "txtGameName", "三区" + Guid.NewGuid().ToString("N").Substring(0, 6), "txtPort", port.ToString(), "rbtnUpdate", "1");
            Assert.Equal("添加分区成功", SiteClient.Alert(site.Html));
            Assert.Contains("安装成功", Eventually(() => forms.Text("txtMsg"), "安装成功"));
            Assert.Contains("一区#" + f.GameId + ",", Eventually(forms.Tree, "#" + f.GameId + ","));

            forms.Click("btnStop");
            Assert.Equal("禁用", forms.Text("lblstate"));
            Assert.Equal("", forms.Text("lblport"));
            Assert.Throws<SocketException>(() => GamePayInstance.Send(port, "ping"));
            forms.Click("btnStart");
            Assert.Equal(port.ToString(), forms.Text("lblport"));
            Assert.Equal("0", GamePayInstance.Send(port, "ping"));
            Assert.Contains("启动服务成功", forms.Text("txtMsg"));
            forms.Click("btnClear");
            Assert.Equal("", forms.Text("txtMsg"));
        }
        finally { Environment.CurrentDirectory = cwd; forms.Close(); }
    }

    // 添加分区 (GamePay opens ChooseGame.htm, which the merchant's partition list links to): a kind, then
    // CopyServer with no partition to copy; with 更新客户端 the new partition is installed in GamePay
    [Fact]
    public void NewPartitionFromChooseGameIsAddedAndInstalledInGamePay()
    {
        SiteClient site = f.Merchant();
        Assert.Contains("href=\"ChooseGame.htm\"", site.Get("/UserApp/servers.aspx"));
        string kinds = site.Get("/userapp/ChooseGame.htm");
        site.Get(WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(kinds, "href=\"([^\"]*)\">热血传奇").Groups[1].Value));
        Assert.Contains("热血传奇", site.Html);
        string name = "新区" + Guid.NewGuid().ToString("N").Substring(0, 6), path = @"D:\gn" + Guid.NewGuid().ToString("N").Substring(0, 6) + @"\Mir200\Envir";
        string file = Path.Combine(f.On.RunDir, path + @"\QuestDiary\HF元宝\hf.txt");
        File.WriteAllText(Path.Combine(f.On.RunDir, path + "\\MerChant.txt"), "");
        site.DoPostBack("lbtnSubmit", "", "txtGameName", name, "txtHost", "127.0.0.1", "txtPort", f.On.Port.ToString(), "txtPath", path,
            "dpdTemplate", f.TempletId.ToString(), "rbtnUpdate", "1");
        Assert.Equal("添加分区成功", SiteClient.Alert(site.Html));
        Assert.Equal(f.On.Port, Convert.ToInt32(Db.Scalar("select port from games where gameName=@a and userID=@b and gameType=1", name, f.UserId)));
        Assert.Contains("GAMEGOLD + 100", Eventually(() => File.Exists(file) ? File.ReadAllText(file) : "", "GAMEGOLD + 100"));
    }

    // 帮助 and 添加分区 open their addresses in Internet Explorer's stand-in (stubs/iexplore, on PATH as
    // scripts/gamepay.sh puts it), which logs each address with its status to .run/iexplore.log
    [Fact]
    public void HelpAndAddPartitionOpenTheirPagesAndGamePayGoesOn()
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs/iexplore"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs/iexplore") + ":" + Environment.GetEnvironmentVariable("PATH"));
        string log = Path.Combine(root, ".run/iexplore.log");
        long seen = File.Exists(log) ? new FileInfo(log).Length : 0;
        int port = GamePayFixture.FreePort();
        GamePayForms forms = f.Forms();
        forms.Open(f.Config(port, f.Key, "1"));
        try
        {
            forms.Click("tsbtnHelp");
            forms.Click("tsbtnAdd");
            Func<string> opened = () => File.Exists(log) ? File.ReadAllText(log).Substring((int)seen) : "";
            Assert.Contains(SiteClient.BaseUrl + "help.html 200", Eventually(opened, "help.html"));
            Assert.Contains(SiteClient.BaseUrl + "userapp/ChooseGame.htm 200", Eventually(opened, "ChooseGame.htm"));
            Assert.Equal("0", GamePayInstance.Send(port, "ping"));
        }
        finally { forms.Close(); }
    }

    [Fact]
    public void CopyServerWithClientUpdateInstallsThePartitionInGamePay()
    {
        SiteClient site = f.Merchant();
        site.Get("/UserApp/CopyServer.aspx?id=" + f.GameId);
        site.DoPostBack("lbtnSubmit", "", "txtGameName", "二区" + Guid.NewGuid().ToString("N").Substring(0, 6), "rbtnUpdate", "1");
        Assert.Equal("添加分区成功", SiteClient.Alert(site.Html));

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
    public void PartitionListOnStartAndSyncInstallsTheCheckedOne()
    {
        int port = GamePayFixture.FreePort();
        string ini = f.Config(port, f.Key, "1");
        string cwd = Environment.CurrentDirectory;
        GamePayForms forms = f.Forms();
        forms.Open(ini);
        try
        {
            Assert.Contains("一区#" + f.GameId + ",", Eventually(forms.Tree, "#" + f.GameId + ","));
            forms.Check(f.GameId);
            // the game path's files land in the working directory
            Environment.CurrentDirectory = Path.GetDirectoryName(ini);
            File.WriteAllText(f.GamePath + "\\MerChant.txt", "");
            forms.Click("tsbtnSync");
            Assert.Contains("安装成功", forms.Text("txtMsg"));
            Assert.Contains("GAMEGOLD + 100", File.ReadAllText(f.GamePath + @"\QuestDiary\HF元宝\hf.txt"));
        }
        finally { Environment.CurrentDirectory = cwd; forms.Close(); }
    }

    [Fact]
    public void PartitionListWithAWrongKeyLogsTheServicesMessage()
    {
        GamePayForms forms = f.Forms();
        forms.Open(f.Config(GamePayFixture.FreePort(), "wrong", "1"));
        try
        {
            Assert.Contains("用户名或密钥错误", Eventually(() => forms.Text("txtMsg"), "用户名或密钥错误"));
            Assert.Equal("", forms.Tree());
        }
        finally { forms.Close(); }
    }

    [Fact]
    public void MessageWithWrongKeyOrSignatureIsRefusedWithZeroAndLogged()
    {
        int port = GamePayFixture.FreePort();
        GamePayForms forms = f.Forms();
        forms.Open(f.Config(port, f.Key, "1"));
        try
        {
            Assert.Equal("0", GamePayInstance.Send(port, f.Key + "^" + f.GamePath + "^delete^" + f.Sign("other")));
            Assert.Equal("0", GamePayInstance.Send(port, "other^" + f.GamePath + "^delete^" + f.Sign(f.Key)));
            Assert.Contains("非法数据请求other^", Eventually(() => forms.Text("txtMsg"), "非法数据请求other^"));
            Assert.Contains("非法数据请求" + f.Key, forms.Text("txtMsg"));
        }
        finally { forms.Close(); }
    }

    [Fact]
    public void SendMoneyPageResendsAndIsRefusedWithTwoWhenBufaIsDisabled()
    {
        string player = "gm" + Guid.NewGuid().ToString("N").Substring(0, 8);
        SiteClient site = f.Merchant();
        site.Get("/UserApp/sendMoneyPage.aspx");
        site.PostBack("btn_Submit", "myserver", f.GameId.ToString(), "username", player, "money", "12", "giftScale", "0");
        Assert.Equal("发送成功", SiteClient.Alert(site.Html));
        Assert.Contains(player, f.On.WaitFor(@"QuestDiary\HF元宝\10.txt", player));
        Assert.Contains(player, f.On.WaitFor(@"QuestDiary\HF积分\2.txt", player));

        // 禁用补发 saved in config.ini (bufa=0)
        int port = GamePayFixture.FreePort();
        int gameId = f.NewGame(port);
        GamePayForms forms = f.Forms();
        forms.Open(f.Config(port, f.Key, "0"));
        try
        {
            site.Get("/UserApp/sendMoneyPage.aspx");
            site.PostBack("btn_Submit", "myserver", gameId.ToString(), "username", player, "money", "12", "giftScale", "0");
            Assert.Equal("发送失败", SiteClient.Alert(site.Html));
            Assert.Contains("系统禁用补发", forms.Text("txtMsg"));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select state from YbState where gameID=@a", gameId)));
        }
        finally { forms.Close(); }
    }

    /// <summary>A recharge message as SensYb builds it: 12 paid, the given amount to deliver, no 附加, 积分 or gift.</summary>
    string Recharge(string path, string player, string total)
    {
        return f.Key + "^" + path + "^" + player + "^12^" + total + "^0^0^0^网银支付^" + f.Sign(f.Key) + "^一区";
    }

    // a tenth goes to HF元宝\0n.txt, the pass file the install makes for 0.n; a hundredth has none
    [Fact]
    public void RechargeAmountWithTwoDecimalsDeliversItsTenths()
    {
        string p05 = "q" + Guid.NewGuid().ToString("N").Substring(0, 8), p50 = "h" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Assert.Equal("1", f.On.Send(Recharge(f.GamePath, p05, "12.05")));
        Assert.Equal("1", f.On.Send(Recharge(f.GamePath, p50, "12.50")));
        Assert.Contains(p50, f.On.WaitFor(@"QuestDiary\HF元宝\05.txt", p50));
        Assert.Contains(p50, f.On.WaitFor(@"QuestDiary\HF元宝\2.txt", p50));
        Assert.DoesNotContain(p05, File.ReadAllText(f.On.GameFile(@"QuestDiary\HF元宝\05.txt")));
    }

    // under Mono only a '/' in the game path names a real folder: D:\gone is not there
    [Fact]
    public void RechargeToAMissingFolderIsNotConfirmedAndAResetClientLeavesGamePayServing()
    {
        using (GamePayInstance gp = new GamePayInstance(f, "1"))
        {
            Assert.Equal("", gp.Send(Recharge(@"D:\gone/Mir200\Envir", "nobody", "12")));
            Assert.Equal("0", gp.Send("ping"));
            // a client that resets its connection before the answer
            using (TcpClient c = new TcpClient("127.0.0.1", gp.Port)) { c.GetStream().Write(new byte[] { 48 }, 0, 1); c.LingerState = new LingerOption(true, 0); }
            Assert.Equal("0", gp.Send("ping"));
        }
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
