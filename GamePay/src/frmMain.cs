/*
 * Runs a TCP payment gateway on all IPv4 interfaces at the configured port and shows a checkable
 * list of game zones that it loads from a web service. Each connection sends one caret-separated
 * message, which is matched against patterns built from the configured key and an MD5 of key plus
 * userid. Install messages write script and NPC files under the game folder, filled in from
 * templates downloaded from the web URL. Recharge messages append the player account to amount
 * channel files. Settings live in config.ini through iniClass, and frmMain_Load must create ini
 * before the checkbox handler, startService and the listener thread read it. All log output goes
 * through commandLine, which runs on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Web;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;

namespace GamePay
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Component container; Dispose releases it only when it has been set.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Releases components only on an explicit dispose, not from a finalizer, and then lets the
        /// base Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem 系统ToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripMenuItem btnStart;
        private ToolStripMenuItem btnStop;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem btnClear;
        private SplitContainer splitContainer1;
        private TreeView gameList;
        private ToolStripMenuItem tsbtnAdd;
        private ToolStripStatusLabel lblport;
        private ToolStripStatusLabel lblstate;
        private RichTextBox txtMsg;
        /// <summary>
        /// Created by startService and stopped by btnStop_Click and frmMain_FormClosing. Stopping
        /// it makes the blocking AcceptTcpClient throw, which ends the listener thread.
        /// </summary>
        private TcpListener myListener;
        /// <summary>
        /// Assigned in frmMain_Load. The checkbox handler, startService, treeviewbind, the listener
        /// thread and the sync handler all read config through it, so none of them may run before
        /// Load.
        /// </summary>
        private iniClass ini;
        /// <summary>
        /// config.ini sits next to the executable; startService treats its absence as "not
        /// configured yet".
        /// </summary>
        private string inipath = Application.StartupPath + "\\config.ini";
        private ToolStripMenuItem 密钥设置KToolStripMenuItem;
        private Color defaultColor = Color.Red;
        private ToolStripMenuItem tsbtnSync;
        private ToolStripMenuItem tsbtnHelp;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private double[] mFile = new double[150];
        private string[] m_szFile = new string[150];
        /// <summary>
        /// Each multiplier n drives a loop s = n, 2n … 9n. That yields 1–9, 10–90, 100–900 and
        /// 1000–9000, which is 36 channel amounts in all, so the amounts arrays in installGame have
        /// 36 slots.
        /// </summary>
        private int[] arrMult = new int[4] { 1, 10, 100, 1000 };
        /// <summary>
        /// True while the listener runs; startService sets it and btnStop_Click clears it.
        /// </summary>
        private bool isStart = false;
        /// <summary>
        /// Game list from getGameList, filled on a background thread. tsbtnSync_Click looks up
        /// checked node ids in its first table.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Mirrors the status-bar checkbox. When false, recharge messages whose type field is
        /// "GM补发" get reply "2" and write no files.
        /// </summary>
        private bool allowReissue = true;
        /// <summary>
        /// Base URL for the web service, the script templates and the browser pages. Load and
        /// startService overwrite it from the ini "weburl" value with trailing slashes removed, so
        /// "/GetService.asmx" joins cleanly.
        /// </summary>
        private string webUrl = "http://www.paygate.example";

        /// <summary>
        /// Builds the designer controls, then adds a separator and a "禁用补发" checkbox to the status
        /// strip.
        /// </summary>
        public frmMain()
        {
            this.Icon = global::GamePay.Properties.Resources.myico;
            InitializeComponent();
            // After InitializeComponent the strip holds five labels. Inserting at 1 puts the
            // separator between the "状态:" label and lblstate, which shifts the rest to indexes
            // 2–5.
            statusStrip1.Items.Insert(1, new ToolStripSeparator());
            CheckBox cbox = new CheckBox();
            cbox.Text = "禁用补发";
            cbox.Name = "noBF";
            cbox.CheckedChanged += new EventHandler(cbox_CheckedChanged);
            ToolStripControlHost cboxHost = new ToolStripControlHost(cbox);
            // Index 6 now equals the item count, so the checkbox lands at the right end, after the
            // spring label.
            statusStrip1.Items.Insert(6, cboxHost);
        }

        /// <summary>
        /// Persists the choice as ini key bufa ("0" for disabled, "1" for enabled) and updates
        /// allowReissue, which the listener thread reads for every recharge. It needs ini, which
        /// Load creates before it touches Checked.
        /// </summary>
        private void cbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cbox = (CheckBox)sender;
            if (cbox.Checked)
            {
                ini.IniWriteValue("config", "bufa", "0");
                allowReissue = false;
                commandLine("禁用补发", Color.Red);
            }
            else
            {
                ini.IniWriteValue("config", "bufa", "1");
                allowReissue = true;
                commandLine("启用补发", Color.Blue);
            }
        }

        /// <summary>
        /// Creates ini, restores the checkbox from config, starts the game list load on its own
        /// thread and then starts the listener on the UI thread.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            ini = new iniClass(inipath);
            webUrl = ini.IniReadValue("config", "weburl").TrimEnd('/');
            foreach (Control ctrl in statusStrip1.Items.OfType<ToolStripControlHost>().Select(h => h.Control))
            {
                if (ctrl is CheckBox)
                {
                    // Any bufa value other than "0" means reissue is allowed. Setting Checked to
                    // false on a box that is already unchecked raises no CheckedChanged, so
                    // allowReissue keeps its default of true. Setting it to true raises the
                    // handler, which writes "0" back and logs.
                    if (ini.IniReadValue("config", "bufa") != "0")
                    {
                        ((CheckBox)ctrl).Checked = false;
                    }
                    else
                    {
                        ((CheckBox)ctrl).Checked = true;
                    }
                }
            }
           // The web service call can block, so the list loads off the UI thread; treeviewbind
           // uses Invoke for every TreeView change.
           Thread thrd = new Thread(treeviewbind);
             thrd.Start();
         startService();
        }

        /// <summary>
        /// Calls getGameList with the userid, key and ipaddress settings. The ref msg must come
        /// back as exactly "OK" for the list to be rebuilt. The tree is cleared, then one root node
        /// is added per row, with text from gamename and Tag from id; the sync handler later reads
        /// the Tag.
        /// </summary>
        private void treeviewbind()
        {
            try
            {
                var site = new siteServices.GetService();
                site.Url = webUrl + "/GetService.asmx";
                string msg = "";
                ds = site.getGameList(ini.IniReadValue("config", "userid"), ini.IniReadValue("config", "key"), ini.IniReadValue("config", "ipaddress"), ref msg);
                if (msg == "OK")
                {
                    // Invoke is synchronous, so the clear finishes before any node is added. Each
                    // per-row delegate likewise runs before the loop moves to the next row, so the
                    // captured dr is the current row.
                    this.Invoke((EventHandler)delegate {
                        gameList.Nodes.Clear();
                    } );
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        this.Invoke((EventHandler)delegate
                        {
                            TreeNode root = new TreeNode();
                            root.Text = dr["gamename"].ToString();
                            root.Tag = dr["id"];
                            this.gameList.Nodes.Add(root);
                        });

                    }

                }
                else
                {
                    // Any reply other than "OK" is shown as-is in the log, and the existing tree
                    // stays untouched.
                    commandLine(msg, Color.Blue);
                }
            }
            catch (Exception ex)
            {
                commandLine(ex.Message, Color.Red);
            }
        }

        /// <summary>
        /// Opens the settings dialog modally. The port and web URL are read again only on the next
        /// startService, and the key-based patterns only when a new listener thread starts.
        /// </summary>
        private void btnConfig_Click(object sender, System.EventArgs e)
        {
            frmConfig form = new frmConfig();
            form.ShowDialog();
        }

        private void startService()
        {
            try
            {
              if (!ini.ExistINIFile())
                {
                    MessageBox.Show("您还没有设置端口密钥等连接信息，请进行设置", "系统提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    frmConfig form = new frmConfig();
                    form.ShowDialog();
                }
                else
                {
                    string hostIP = "0.0.0.0";

                    IPAddress ip = IPAddress.Parse(hostIP);

                    // Convert.ToInt32 throws on a missing or non-numeric port; the catch below
                    // reports it.
                    int port = Convert.ToInt32(ini.IniReadValue("config", "port"));
                    webUrl = ini.IniReadValue("config", "weburl").TrimEnd('/');
                    myListener = new TcpListener(ip, port);
                    myListener.Start();
                    lblstate.Text = "已启用";
                    lblport.Text = port.ToString();

                    // AcceptTcpClient blocks, so the accept loop needs its own thread.
                    Thread thrd = new Thread(ListenClientConnect);
                    thrd.Start();
                    isStart = true;
                    btnStart.Enabled = false;
                    btnStop.Enabled = true;
                    commandLine("启动服务成功", Color.Blue);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("服务启动失败:" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                frmConfig form = new frmConfig();
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The three patterns are built once per thread start. Each is anchored and begins with the
        /// key, then a drive path such as "C:\…". Each ends with the 32-character lowercase MD5(key
        /// + userid), so a sender must hash the same way, in lowercase. Install messages carry
        /// eleven caret fields, delete messages four, and recharge messages eleven, where field 4
        /// is a decimal amount and fields 3 and 5–7 are digits.
        /// </summary>
        private void ListenClientConnect()
        {
            //安装验证
            string instRex = "^" + ini.IniReadValue("config", "key") + "\\^[a-zA-Z]:[\\\\].*?\\^.*?\\^.*?\\^.*?\\^\\d+?\\^.*?\\^.*?\\^.*?\\^\\d+?\\^" + MD5(ini.IniReadValue("config", "key") + ini.IniReadValue("config", "userid"), false) + "$";
            //删除验证
            string delRex = "^" + ini.IniReadValue("config", "key") + "\\^[a-zA-Z]:[\\\\].*?\\^delete\\^" + MD5(ini.IniReadValue("config", "key") + ini.IniReadValue("config", "userid"), false) + "$";
            //充值验证
            string rechargeRex = "^" + ini.IniReadValue("config", "key") + "\\^[a-zA-Z]:[\\\\].*?\\^.*?\\^\\d+?\\^\\d+(\\.\\d+)?\\^\\d+?\\^\\d+?\\^\\d+?\\^.*?\\^" + MD5(ini.IniReadValue("config", "key") + ini.IniReadValue("config", "userid"), false) + "\\^.*?$";
            TcpClient client = null;
            while (true)
            {
                // Reset on every pass so the catch can tell a failed accept (client still null)
                // from a failed request.
                client = null;
                try
                {

                    client = myListener.AcceptTcpClient();

                    NetworkStream ns = client.GetStream();

                    string msg = string.Empty;

                    byte[] iData = new byte[1024];

                    // Only what this single Read returns, at most 1024 bytes, gets matched. With
                    // zero bytes no pattern is tested and no reply is written.
                    int i = ns.Read(iData, 0, iData.Length);

                    if (i > 0)
                    {
                        // Decoded with the system ANSI code page, so the sender must encode with
                        // the same one for the Chinese fields and the MD5 text to match.
                        msg = System.Text.Encoding.Default.GetString(iData, 0, i);

                        // Reply codes are "1" for accepted, "2" for a refused reissue and "0" for
                        // no pattern match. For installs the "1" is written before installGame
                        // runs, so it does not report the install's outcome.
                        if (System.Text.RegularExpressions.Regex.IsMatch(msg, instRex))
                        {
                            commandLine("收到游戏安装请求", Color.Blue);
                            byte[] vdata = Encoding.Default.GetBytes("1");
                            ns.Write(vdata, 0, vdata.Length);
                            installGame(msg);
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(msg, delRex))
                        {
                            commandLine("收到游戏删除请求", Color.Blue);
                            byte[] vdata = Encoding.Default.GetBytes("1");
                            ns.Write(vdata, 0, vdata.Length);
                            delGame(msg);
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(msg, rechargeRex))
                        {
                            commandLine("收到游戏充值请求", Color.Blue);
                            string[] rgInfo = msg.Split('^');
                            // Field 8 of a recharge message is the recharge type; Recharge repeats
                            // this check itself.
                            if (rgInfo[8] != "GM补发" || allowReissue)
                            {
                                byte[] vdata = Encoding.Default.GetBytes("1");
                                // Here the files are written before the reply. If Recharge throws,
                                // the catch closes the client without sending anything.
                                Recharge(msg);
                                ns.Write(vdata, 0, vdata.Length);
                            }
                            else
                            {
                                commandLine("系统禁用补发，不成功", Color.Red);
                                byte[] vdata = Encoding.Default.GetBytes("2");
                                ns.Write(vdata, 0, vdata.Length);
                            }
                        }
                        else
                        {
                            commandLine("非法数据请求" + msg, Color.Red);
                            byte[] vdata = Encoding.Default.GetBytes("0");
                            ns.Write(vdata, 0, vdata.Length);
                        }

                        // Each connection carries exactly one request and gets at most one reply.
                        ns.Close();
                        client.Close();
                    }
                }
                catch (Exception)
                {
                    //等待连接出错（服务已停止）时退出；请求出错时关闭该连接，继续监听
                    if (client == null)
                    {
                        // Reached when the listener has been stopped, which ends the thread.
                        break;
                    }
                    client.Close();
                }

            }
        }

        /// <summary>
        /// Appends a timestamped, colored log line. Invoke runs it on the UI thread and waits, so
        /// background callers block until the UI processes it.
        /// </summary>
        private void commandLine(string msg, Color fontColor)
        {
            this.Invoke((EventHandler)delegate
            {
                // The color applies at the insertion point. txtMsg_TextChanged keeps the caret at
                // the end, so the new line takes this color.
                txtMsg.SelectionColor = fontColor;
                txtMsg.AppendText(string.Format("{0:HH:mm:ss}->{1}", DateTime.Now, msg + "\n"));
                txtMsg.Refresh();
            });
        }
          #region 1.0
        /// <summary>
        /// Field layout: 1 is the game root, 2 the currency text, 3 the map name, 4 the NPC list
        /// ("a,b,c|…") and 5 the per-unit rate. Fields 6, 7 and 8 hold extra, points and equipment
        /// settings, or "null" to skip them, and 9 is the repeat count. Files are written in this
        /// order: optional sections, then HF元宝, then NPC files under Market_Def with lines appended
        /// to MerChant.txt. Any exception stops the rest, and files already written stay as they
        /// are.
        /// </summary>
        private void installGame(string gameInfo)
        {
            try
            {
                int sendCount = 0;
                string[] arr = gameInfo.Split('^');
                string filePath = arr[1] + @"\QuestDiary\";
                string msg = arr[10];
                //元宝队列
                string hfPath = filePath + @"HF元宝\";
                StringBuilder strCall = new StringBuilder();
                // Starts with the currency call. Each enabled optional section appends a CRLF and
                // its own #CALL line, and the finished text replaces <callget> in the NPC
                // template.
                strCall.Append("#CALL [\\HF元宝\\hf.txt] @领取元宝");
                #region 1.0 附加脚本
                //附加队列
                if (arr[6] != "null")
                {
                    strCall.Append("\r\n#CALL [\\HF附加\\hf.txt] @领取附加");
                    string fjhfPath = filePath + @"HF附加\";
                    if (!Directory.Exists(fjhfPath))
                    {
                        Directory.CreateDirectory(fjhfPath);
                    }
                    //添加附加通行证空文件
                    foreach (int num in arrMult)
                    {
                        for (int s = num; s < num * 10; s = s + num)
                        {
                            string pFile = fjhfPath + s + ".txt";
                            if (!File.Exists(pFile))
                            {
                                StreamWriter swZ = File.CreateText(pFile);
                                swZ.Close();
                            }
                        }

                    }

                    // A field 9 that is not an integer gives one copy of each SENDMSG line.
                    if (!int.TryParse(arr[9], out sendCount))
                    {
                        //若没有反网开，设置发送次数为1
                        sendCount = 1;
                    }
                    //下载脚本模版
                    string mbPath = webUrl + "/npc/fujia.txt";
                    var client = new WebClient();
                    client.Encoding = Encoding.GetEncoding("gb2312");
                    var strMB = client.DownloadString(mbPath);

                    //解析附加参数
                    string[] extraParams = arr[6].Split(',');
                    //附加金额
                    int extraAmount = 0;
                    if (!int.TryParse(extraParams[2], out extraAmount))
                    {
                        extraAmount = 1;
                    }
                    string[] amounts = new string[36];
                    StringBuilder placeholders = new StringBuilder();

                    // Pairs each placeholder with its value, for example with extraAmount 5:
                    // "3rmb" becomes 15 and "20rmb" becomes 100. placeholders ends up as
                    // "1rmb|2rmb|…|9000rmb|".
                    int j = 0;
                    foreach (int num in arrMult)
                    {
                        for (int s = num; s < num * 10; s = s + num)
                        {
                            int mcount = extraAmount * s;
                            amounts[j] = mcount.ToString();
                            placeholders.Append(s + "rmb|");
                            j++;
                        }
                    }
                    string strScript = strMB;
                    //扩展SENDMSG，便于对应金额输出多行相同的信息overheadmsg
                    Regex reg = new Regex("SENDMSG.*。");
                    var matches = reg.Matches(strMB);
                    foreach (System.Text.RegularExpressions.Match match in matches)
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < sendCount; i++)
                        {

                            sb.Append(match.Value + "\r\n");
                        }
                        strScript = strScript.Replace(match.Value,
                                                      sb.ToString().Substring(0, sb.Length - 2));
                    }
                    //替换附加币码，替换游戏代码
                    strScript = strScript.Replace("<附加币>", extraParams[0]).Replace("GAMEDIAMOND", extraParams[1]);
                    // Removes the trailing "|" before splitting. None of the 36 placeholders
                    // occurs inside another, for example "1rmb" is not in "10rmb" or "1000rmb", so
                    // the replacement order does not matter.
                    string[] placeholderNames = placeholders.ToString().Substring(0, placeholders.Length - 1).Split('|');
                    for (int i = 0; i < placeholderNames.Length; i++)
                    {
                        strScript = strScript.Replace(placeholderNames[i], amounts[i]);
                    }

                    string scriptPath = filePath + @"HF附加\hf.txt";
                    //写脚本
                    StreamWriter sw = new StreamWriter(scriptPath, false, Encoding.Default);
                    sw.WriteLine(strScript);
                    sw.Close();
                    commandLine("建立HF附加脚本成功", Color.Blue);
                }
                #endregion

                #region 1.0 积分
                //积分队列
                if (arr[7] != "null")
                {
                    strCall.Append("\r\n#CALL [\\HF积分\\hf.txt] @领取积分");
                    string jffPath = filePath + @"HF积分\";
                    if (!Directory.Exists(jffPath))
                    {
                        Directory.CreateDirectory(jffPath);
                    }
                    //添加积分通行证空文件
                    foreach (int num in arrMult)
                    {
                        for (int s = num; s < num * 10; s = s + num)
                        {
                            string pFile = jffPath + s + ".txt";
                            if (!File.Exists(pFile))
                            {
                                StreamWriter swZ = File.CreateText(pFile);
                                swZ.Close();
                            }
                        }

                    }

                    if (!int.TryParse(arr[9], out sendCount))
                    {
                        //若没有反网开，设置发送次数为1
                        sendCount = 1;
                    }
                    //下载脚本模版
                    string mbPath = webUrl + "/npc/jifen.txt";
                    var client = new WebClient();
                    client.Encoding = Encoding.GetEncoding("gb2312");
                    var strMB = client.DownloadString(mbPath);

                    //解析积分参数
                    string[] jifenParams = arr[7].Split(',');
                    //个人积分
                    int usrJifen = 0;
                    if (!int.TryParse(jifenParams[0], out usrJifen))
                    {
                        usrJifen = 1;
                    }
                    string[] amounts = new string[36];
                    StringBuilder placeholders = new StringBuilder();

                    int j = 0;
                    foreach (int num in arrMult)
                    {
                        for (int s = num; s < num * 10; s = s + num)
                        {
                            int mcount = usrJifen * s;
                            amounts[j] = mcount.ToString();
                            placeholders.Append(s + "rmb|");
                            j++;
                        }
                    }
                    string strScript = strMB;
                    //扩展SENDMSG，便于对应金额输出多行相同的信息overheadmsg
                    Regex reg = new Regex("SENDMSG.*。");
                    var matches = reg.Matches(strMB);
                    foreach (System.Text.RegularExpressions.Match match in matches)
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < sendCount; i++)
                        {

                            sb.Append(match.Value + "\r\n");
                        }
                        strScript = strScript.Replace(match.Value,
                                                      sb.ToString().Substring(0, sb.Length - 2));
                    }
                    //替换元宝消费，替换消费积分，替换NPC元宝，替换NPC积分
                    strScript = strScript.Replace("<元宝消费>", jifenParams[3]).Replace("<消费积分>", jifenParams[1]).Replace("<ybpath>", jifenParams[4]).Replace("<jfpath>", jifenParams[2]);
                    string[] placeholderNames = placeholders.ToString().Substring(0, placeholders.Length - 1).Split('|');
                    for (int i = 0; i < placeholderNames.Length; i++)
                    {
                        strScript = strScript.Replace(placeholderNames[i], amounts[i]);
                    }

                    string scriptPath = filePath + @"HF积分\hf.txt";
                    //写脚本
                    StreamWriter sw = new StreamWriter(scriptPath, false, Encoding.Default);
                    sw.WriteLine(strScript);
                    sw.Close();
                    commandLine("建立HF积分脚本成功", Color.Blue);
                }
                #endregion
                #region 1.0 装备领取
                if (arr[8] != "null")
                {
                    strCall.Append("\r\n#CALL [\\HF装备\\hf.txt] @领取装备");
                    string zbPath = filePath + @"HF装备\";
                    if (!Directory.Exists(zbPath))
                    {
                        Directory.CreateDirectory(zbPath);
                    }
                    // Items are separated by "|". Each is "amount,give,item": the amount fills
                    // <金额> and also names that item's channel file, the second field fills <Give>
                    // and the third fills <装备>.
                    string[] equipItems = arr[8].Split('|');

                    if (!int.TryParse(arr[9], out sendCount))
                    {
                        //若没有反网开，设置发送次数为1
                        sendCount = 1;
                    }

                    string mbPath = webUrl + "/npc/zhuangbei.txt";
                    var client = new WebClient();
                    client.Encoding = Encoding.GetEncoding("gb2312");
                    var strMB = client.DownloadString(mbPath);
                    // The item template is everything between "{" plus CRLF and the last "}" in
                    // the file. If the template has no such block, Result throws and the install
                    // stops.
                    string itemTemplate = Regex.Match(strMB, @"\{\r\n([\s\S]+)\}").Result("$1");
                    StringBuilder sb = new StringBuilder();
                    foreach (string equipItem in equipItems)
                    {
                        string[] equipFields = equipItem.Split(',');
                        sb.Append(itemTemplate.Replace("<金额>", equipFields[0]).Replace("<Give>", equipFields[1]).Replace("<装备>",
                                                                                                     equipFields[2]));

                        // One channel file per item amount, for example "50,…" gives HF装备\50.txt.
                        // Recharge picks the largest of these that does not exceed the paid value.
                        string pFile = zbPath + equipFields[0] + ".txt";
                        if (!File.Exists(pFile))
                        {
                            //添加装备通道文件
                            StreamWriter swZ = File.CreateText(pFile);
                            swZ.Close();
                        }

                    }

                    string strScript = sb.ToString();
                    //扩展SENDMSG，便于对应金额输出多行相同的信息overheadmsg
                    Regex reg = new Regex("SENDMSG.*。");
                    var matches = reg.Matches(strScript);
                    foreach (System.Text.RegularExpressions.Match match in matches)
                    {
                        StringBuilder msb = new StringBuilder();
                        for (int i = 0; i < sendCount; i++)
                        {

                            msb.Append(match.Value + "\r\n");
                        }
                        strScript = strScript.Replace(match.Value,
                                                      msb.ToString().Substring(0, msb.Length - 2));
                    }
                    // Only the block inside the braces is swapped for the expanded items; the text
                    // around it and the braces themselves stay.
                    strMB = strMB.Replace(itemTemplate, strScript);

                    string scriptPath = filePath + @"HF装备\hf.txt";
                    //写脚本
                    StreamWriter sw = new StreamWriter(scriptPath, false, Encoding.Default);
                    sw.WriteLine(strMB);
                    sw.Close();
                    commandLine("建立HF装备脚本成功", Color.Blue);
                }
                #endregion
                #region 创建元宝脚本
                //创建首先创建领取元宝目录
                if (!Directory.Exists(hfPath))
                {
                    Directory.CreateDirectory(hfPath);
                }

                //添加元宝通行证空文件
                foreach (int num in arrMult)
                {
                    for (int s = num; s < num * 10; s = s + num)
                    {
                        var ybPath = hfPath + s + ".txt";
                        // For the 1–9 loop this also names 01.txt to 09.txt, which Recharge uses
                        // for the first decimal digit. Both files are created only when the plain
                        // file is missing.
                        var zeroPassPath = filePath + @"HF元宝\0" + s + ".txt";
                        if (!File.Exists(ybPath))
                        {
                            if (num < 10)
                            {
                                //添加元宝通过证前面的0通行证
                                StreamWriter tsw = File.CreateText(zeroPassPath);
                                tsw.Close();
                            }
                            //添加元宝通行证文件
                            StreamWriter sw = File.CreateText(ybPath);
                            sw.Close();
                        }

                    }

                }


                if (!int.TryParse(arr[9], out sendCount))
                {
                    //若没有反网开，设置发送次数为1
                    sendCount = 1;
                }

                //下载脚本模版
                string yuanbaoTemplateUrl = webUrl + "/npc/yuanbao.txt";
                var webClient = new WebClient();
                webClient.Encoding = Encoding.GetEncoding("gb2312");
                var templateText = webClient.DownloadString(yuanbaoTemplateUrl);
                string regionMB = templateText;
                //扩展SENDMSG，便于对应金额输出多行相同的信息overheadmsg
                Regex sendMsgRegex = new Regex("SENDMSG.*。");
                var yuanbaoMatches = sendMsgRegex.Matches(templateText);
                foreach (System.Text.RegularExpressions.Match match in yuanbaoMatches)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < sendCount; i++)
                    {

                        sb.Append(match.Value + "\r\n");
                    }
                    regionMB = regionMB.Replace(match.Value,
                                                  sb.ToString().Substring(0, sb.Length - 2));
                }
                //替换参数
                foreach (int num in arrMult)
                {
                    for (int s = num; s < num * 10; s = s + num)
                    {
                        regionMB = regionMB.Replace(s + "rmb", (s * Convert.ToInt32(arr[5])).ToString());
                    }

                }

                regionMB = regionMB.Replace("<游戏币>", arr[2]);
                string scriptPaths = filePath + @"HF元宝\hf.txt";
                //写脚本
                StreamWriter ysw = new StreamWriter(scriptPaths, false, Encoding.Default);
                ysw.WriteLine(regionMB);
                ysw.Close();
                commandLine("建立HF元宝脚本成功", Color.Blue);
                #endregion

                // The NPC files go to a different folder from the scripts.
                filePath = arr[1] + @"\Market_Def\";
                //NPC地图
                string[] NPCs = arr[4].Split('|');
                //读取NPC脚本模版
                string npcTemplateUrl = webUrl + "/npc/npc.txt";
                webClient = new WebClient();
                webClient.Encoding = Encoding.GetEncoding("gb2312");
                templateText = webClient.DownloadString(npcTemplateUrl);
                // In this template only "1rmb" is replaced, with the raw rate.
                templateText = templateText.Replace("1rmb", arr[5]).Replace("<游戏币>", arr[2]).Replace("<callget>", strCall.ToString());
                string merchantPath = arr[1] + @"\MerChant.txt";
                commandLine("建立NPC", Color.Blue);
                //读取NPC地图文件
                StreamReader reader = new StreamReader(merchantPath, System.Text.Encoding.Default);
                string merchantText = reader.ReadToEnd();
                reader.Close();

                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                //第一次建立先读取npc地图文件
                foreach (string npcInfo in NPCs)
                {
                    string[] npcFields = npcInfo.Split(',');
                    //判断游戏地图名称
                    string npcLine = arr[3] + " " + npcFields[0] + " " + npcFields[1] + " " + npcFields[2] + " " + arr[3] +
                                        " 0 12 0 0 0 0 10";
                    // merchantText is read once before the loop. A repeat install does not
                    // duplicate a line, but two identical entries in one NPC list are both
                    // appended.
                    if (merchantText.IndexOf(npcLine) < 0)
                    {
                        StreamWriter sw = new StreamWriter(merchantPath, true, Encoding.Default);
                        sw.WriteLine(npcLine);
                        sw.Close();
                    }
                    //构建对应的文件名

                    StreamWriter npcsw = new StreamWriter(filePath + arr[3]+"-" + npcFields[0] +".txt", false, Encoding.Default);
                    npcsw.WriteLine(templateText);
                    npcsw.Close();
                }
                // Reloads the tree so a newly installed zone shows up.
                Thread thrd = new Thread(treeviewbind);
                thrd.Start();
                commandLine("建立NPC完毕", Color.Blue);

                commandLine("安装成功", Color.Black);
            }
            catch (Exception ex)
            {
                // The same message covers every failure, including missing files and bad fields;
                // ex.Message tells them apart.
                commandLine("无法获取NPC脚本，游戏安装失败\r\n" + ex.Message, Color.Red);
            }

        }
        #endregion

        /// <summary>
        /// Touches no files. It only reloads the game list from the web service and logs.
        /// </summary>
        private void delGame(string gameInfo)
        {
            Thread thrd = new Thread(treeviewbind);
            thrd.Start();
            commandLine("删除游戏成功", Color.Black);
        }

        #region 1.0
        /// <summary>
        /// Fields: 2 is the account, 3 the equipment ceiling, 4 the amount, 5 the extra, 6 the
        /// points, 7 the equipment flag, 8 the type and 10 the zone. Each non-zero digit d at place
        /// 10^p appends the account to d·10^p.txt; for example 1234 writes to 1000, 200, 30 and
        /// 4.txt. The double prints without decimals, so names match the files installGame created.
        /// </summary>
        private void Recharge(string gameInfo)
        {
            string[] arr = gameInfo.Split('^');
            if (arr[8] != "GM补发" || allowReissue)
            {
                string filePath = arr[1] + @"\QuestDiary\";
                double totalPrice = double.Parse(arr[4]);
                //发送元宝通道
                string amount = arr[4];
                int power = 0;
                // Example "25.5": the integer part writes to 20.txt and 5.txt. The first decimal
                // digit is multiplied by 10^0, giving 5, which falls in [1, 10) and goes to
                // 05.txt. Later decimal digits have negative powers, fall below 1 and are skipped.
                if (amount.IndexOf(".") > -1)
                {
                    power = amount.Split('.')[0].Length - 1;
                    for (int i = 0; i < amount.Split('.')[0].Length; i++)
                    {
                        int digit = int.Parse(amount.Split('.')[0].Substring(i, 1));
                        if (digit * Math.Pow(10, power) > 0)
                        {
                            WriteUser(filePath + @"HF元宝\" + digit * System.Math.Pow(10, power) + ".txt", arr[2]);
                        }
                        power--;

                    }

                    //小数第一位（0.n）写入0n.txt，其后的位没有通道
                    power = 0;
                    for (int i = 0; i < amount.Split('.')[1].Length; i++)
                    {
                        int digit = int.Parse(amount.Split('.')[1].Substring(i, 1));
                        if (digit * Math.Pow(10, power) >= 1 && digit * Math.Pow(10, power) < 10)
                        {
                            WriteUser(filePath + @"HF元宝\0" + digit * System.Math.Pow(10, power) + ".txt", arr[2]);
                        }
                        power--;
                    }

                }
                else
                {

                    // Any non-digit character here makes int.Parse throw. The listener's pattern
                    // limits this field to digits when there is no dot.
                    power = amount.Length - 1;

                    for (int i = 0; i < amount.Length; i++)
                    {
                        int digit = int.Parse(amount.Substring(i, 1));
                        if (digit * Math.Pow(10, power) > 0)
                        {
                            WriteUser(filePath + @"HF元宝\" + (digit * Math.Pow(10, power)) + ".txt", arr[2]);
                        }
                        power--;
                    }
                }
                //发送附加通道
                amount = arr[5];
                power = amount.Length - 1;
                for (int i = 0; i < amount.Length; i++)
                {
                    int digit = int.Parse(amount.Substring(i, 1));
                    if (digit * Math.Pow(10, power) > 0)
                    {
                        WriteUser(filePath + @"HF附加\" + digit * Math.Pow(10, power) + ".txt", arr[2]);
                    }
                    power--;
                }
                //发送积分通道
                amount = arr[6];
                power = amount.Length - 1;
                for (int i = 0; i < amount.Length; i++)
                {
                    int digit = int.Parse(amount.Substring(i, 1));
                    if (digit * Math.Pow(10, power) > 0)
                    {
                        WriteUser(filePath + @"HF积分\" + digit * Math.Pow(10, power) + ".txt", arr[2]);
                    }
                    power--;
                }

                //发送装备

                if (arr[7] == "1")
                {
                    string equipDir = filePath + @"HF装备";
                    int maxValue = Convert.ToInt32(arr[3]);
                    // Full path of the HF装备 folder; if it does not exist, GetFiles throws and the
                    // exception reaches the listener.
                    DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(equipDir + @"\x")));
                    ArrayList channelAmounts = new ArrayList();

                    foreach (FileInfo f in dir.GetFiles("*.txt"))
                    {
                        int fileAmount = 0;
                        // File names that are not integers, such as hf.txt, fail TryParse and are
                        // ignored.
                        if (int.TryParse(f.Name.Replace(equipDir + @"\", "").Replace(".txt", ""), out fileAmount))
                        {
                            if (fileAmount <= maxValue)
                            {
                                channelAmounts.Add(fileAmount);
                            }
                        }
                    }
                    if (channelAmounts.Count > 0)
                    {
                        // Sorted and then reversed into descending order, so index 0 is the
                        // largest channel within the ceiling. For example files 50, 100 and 500
                        // with ceiling 300 select 100.txt.
                        channelAmounts.Sort();
                        channelAmounts.Reverse();
                        WriteUser(equipDir + @"\" + channelAmounts[0] + ".txt", arr[2]);
                    }
                }
                string showInfo = "时间:{0} 分区:{1} 玩家账号:{2} 充值类型:{3}  发送钱数:{4}";
                commandLine(string.Format(showInfo, DateTime.Now, arr[10], arr[2], arr[8], arr[4]), Color.Black);
            }
            else
            {
                commandLine("系统禁用补发，补发失败", Color.Red);
            }
        }
        #endregion

        /// <summary>
        /// Appends the account as one line and creates the file if needed. Failures to open the
        /// file propagate to the caller, while failures while writing are logged and the writer is
        /// still closed.
        /// </summary>
        private void WriteUser(string szFile, string szUser)
        {
            StreamWriter sw = new StreamWriter(szFile, true, Encoding.Default);
            try
            {
                sw.WriteLine(szUser);
            }
            catch (Exception ex)
            {
                commandLine("写用户到文件时发生异常！" + ex.Message, Color.Red);
            }
            sw.Close();
        }

        /// <summary>
        /// Stopping the listener ends the accept thread. If it was never created, the
        /// NullReferenceException lands in the catch and the UI thread still exits.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                myListener.Stop();
                Application.ExitThread();
            }
            catch
            {
                Application.ExitThread();
            }
        }

        /// <summary>
        /// Guards against starting a second listener while isStart is true.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (!isStart)
            {
                startService();
                isStart = true;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtMsg.Clear();
        }

        /// <summary>
        /// After Stop, the pending accept throws with client still null, so ListenClientConnect
        /// exits its loop.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (isStart)
            {
                btnStart.Enabled = true;
                btnStop.Enabled = false;
                myListener.Stop();
                lblstate.Text = "禁用";
                lblport.Text = "";
                isStart = false;
                commandLine(string.Format("{0:HH:mm:ss}->{1}", DateTime.Now, "停止服务成功"), Color.Blue);

            }
        }

        /// <summary>
        /// For each checked root node whose id still exists in ds, it fetches the install string
        /// from the web service and runs installGame on the UI thread, so the UI waits through the
        /// downloads. The string comes from the service and skips the listener's pattern check.
        /// Every install starts a reload that rebuilds the nodes unchecked.
        /// </summary>
        private void tsbtnSync_Click(object sender, EventArgs e)
        {
            bool anyChecked = false;
            var site = new siteServices.GetService();
            site.Url = webUrl + "/GetService.asmx";
            foreach (TreeNode tn in gameList.Nodes)
            {
                if (tn.Checked)
                {
                    anyChecked = true;
                    var gameRows = ds.Tables[0].Select("id=" + tn.Tag);
                    if (gameRows.Length > 0)
                    {
                        string result = "";
                        string installInfo = site.getInstallGameInfo(ini.IniReadValue("config", "userid"),
                                                             ini.IniReadValue("config", "key"), Convert.ToInt32(tn.Tag),
                                                             ref result);
                        // The result is compared without regard to case, so "OK" and "ok" both
                        // pass.
                        if (result.ToLower() == "ok")
                        {
                            installGame(installInfo);
                        }
                        else
                        {
                            MessageBox.Show(@"分区" + tn.Tag + "同步失败:" + result, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            // The warning appears only when no root node was checked at all.
            if (!anyChecked)
            {
                MessageBox.Show("没有选中要同步的分区", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Doubles every backslash, for example C:\a becomes C:\\a.
        /// </summary>
        private string EscapeBackslashes(string value)
        {
            string backslash = "\\";
            return value.Replace(backslash, @"\\");
        }
        /// <summary>
        /// Opens the zone-selection page of the web site in Internet Explorer.
        /// </summary>
        private void tsbtnAdd_Click(object sender, EventArgs e)
        {
            string url = webUrl + "/userapp/ChooseGame.htm";
            System.Diagnostics.Process.Start("iexplore.exe", url); 
        }


        /// <summary>
        /// Opens the help page under the same base URL in Internet Explorer.
        /// </summary>
        private void tsbtnHelp_Click(object sender, EventArgs e)
        {
            var url = webUrl+"/help.html";
            System.Diagnostics.Process.Start("iexplore.exe", url); 
        }
        /// <summary>
        /// MD5默认为32位，如果half为true则是16位
        /// </summary>
        public static string MD5(string str, bool half) {
            // Hashes the UTF-8 bytes of the input. Each byte becomes two lowercase hex digits,
            // giving 32 characters.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
            data = new System.Security.Cryptography.
                MD5CryptoServiceProvider().ComputeHash(data);
            string res = "";
            for (int i = 0; i < data.Length; i++) {
                //"x"表示十六进制小写字母，"X"表示大写字母，
                //"x2"表示只有两位,也可以是"x8"或"x32"。
                res += data[i].ToString("x").PadLeft(2, '0');
            }
            if (half) {
                // The short form is characters 8 to 23 of the 32-character hex string.
                res = res.Substring(8, 16);
            }
            return res;
        }

        /// <summary>
        /// Moves the caret to the end and scrolls there on every change, so the newest log line
        /// stays visible and commandLine's color applies to the next append.
        /// </summary>
        private void txtMsg_TextChanged(object sender, EventArgs e)
        {
            txtMsg.SelectionStart = txtMsg.Text.Length;
            txtMsg.SelectionLength = 0;
            txtMsg.ScrollToCaret();
        }

    }
}
