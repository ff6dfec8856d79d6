/*
 * Takes a submitted recharge template form, checks and normalizes its fields, and saves it as a
 * new template or as an update to one the current user owns. Page_Load calls CheckUser on every
 * request to read the user ID from session; InitData runs only when the request is not a postback
 * of this page. InitData reads each field from Request and fills in defaults for missing optional
 * ones. It packs the repeated row inputs into pipe-separated strings, fills a TemplateModel, and
 * passes it to TemplateBLL. Every outcome ends the response with an alert or a redirect script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Template;
using SystemBLL.Template;

/// <summary>
/// 充值配置模板添加、修改
/// </summary>
public partial class UserApp_addServerConfigInfo : System.Web.UI.Page
{
    /// <summary>
    /// Session user ID set by CheckUser; it is written into the model as UserId and compared with
    /// the stored owner before an update.
    /// </summary>
    protected int userID = 0;//用户ID
    /// <summary>
    /// CheckUser must run first, because it ends the request when there is no valid session, and
    /// InitData needs userID.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }
    /// <summary>
    /// 判断用户是否登录
    /// </summary>
    private void CheckUser()
    {
        // A missing Session["userID"] makes ToString throw, and a non-numeric value makes
        // Convert.ToInt32 throw; the catch treats both as a timed-out login.
        try
        {
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            // The redirect targets top.location so the whole window leaves, not just a frame.
            // Response.End then stops the request, so InitData never runs.
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 初始数据
    /// </summary>
    private void InitData()
    { 
        //获取参数
        string configname = Request["configname"];
        //验证模板名称
        if (string.IsNullOrEmpty(configname))
        {
            // Each failed required check writes an alert that steps the browser back, then calls
            // Response.End, which stops the page so later steps and the save never run.
            Response.Write("<script>alert('模板名称不能为空！');history.go(-1);</script>");
            Response.End();
        }
        //游戏类型
        string gametype = Request["gametype"];

        //游戏币类型
        string moneytype = Request["moneytype"];
        //游戏币名称
        string moneyname = Request["moneyname"];

        //验证游戏币名称
        if (string.IsNullOrEmpty(moneyname))
        {
            Response.Write("<script>alert('游戏币名称不能为空！');history.go(-1);</script>");
            Response.End();
        }
        //验证游戏币类型
        if (string.IsNullOrEmpty(moneytype))
        {
            // An empty currency type is stored as 0.
            moneytype = "0";
        }
        //NPC 名称
        string npcname = Request["npcname"];
        if (string.IsNullOrEmpty(npcname))
        {
            // An empty NPC name falls back to the literal text "npcname".
            npcname = "npcname";
        }
        //NPC 坐标
        string npccoordinate = string.Empty;
        // mapcode, x and y are parallel comma lists, one entry per coordinate row, and are read
        // only when mapcode is non-empty.
        string mapcode = Request["mapcode"];
        string x = Request["x"];
        string y = Request["y"];
        if (!string.IsNullOrEmpty(mapcode))
        {
            string[] mapcodes = mapcode.Split(',');
            string[] xs = x.Split(',');
            string[] ys = y.Split(',');
            for (int i = 0; i < mapcodes.Length; i++)
            {
                // A row with an empty map code, x or y is dropped, and the remaining rows keep
                // their order. For example, mapcode "3,0,5", x "100,200,", y "50,60,7" gives
                // "3:100,50|0:200,60|".
                if (!string.IsNullOrEmpty(mapcodes[i]) && !string.IsNullOrEmpty(xs[i]) && !string.IsNullOrEmpty(ys[i]))
                {
                    npccoordinate += mapcodes[i] + ":" + xs[i] + "," + ys[i] + "|";
                }
            }
            // Every appended row ends with '|', so removing the last character drops the trailing
            // separator. An empty result has LastIndexOf -1 and stays empty. The example above
            // becomes "3:100,50|0:200,60".
            if (npccoordinate.LastIndexOf('|') > 0)
            {
                npccoordinate = npccoordinate.Substring(0, npccoordinate.Length - 1);
            }
        }

        //验证充值比例
        string scale = Request["scale"];
        // The pattern ^\d+?$ accepts one or more digits only, so signs, spaces and decimals are
        // rejected here.
        if (string.IsNullOrEmpty(scale) || !System.Text.RegularExpressions.Regex.IsMatch(scale, @"^\d+?$"))
        {
            Response.Write("<script>alert('请正确填写充值比例！');history.go(-1);</script>");
            Response.End();
        }
        //是否开启附加功能
        string fujiabox = Request["fujiabox"];
        string fujianame = Request["fujianame"];
        string scriptName = Request["fjcom"];
        // An absent script name is stored as an empty string instead of null.
        if (string.IsNullOrEmpty(scriptName))
        {
            scriptName = "";
        }
        string fujiascale = Request["fujiascale"];
        // Any non-empty fujiabox value counts as on and is stored as "1". When it is off,
        // fujianame and fujiascale are forced to "0" and "1". When it is on, fujianame is kept as
        // sent and later goes through int.Parse for ShowName, so it must be an integer string.
        if (string.IsNullOrEmpty(fujiabox))
        {
            fujiabox = "0";
            fujianame = "0";
            fujiascale = "1";
        }
        else
        {
            fujiabox = "1";
        }
        // A missing or non-digit fujiascale becomes "1" in both cases, even when the feature is
        // on.
        if (string.IsNullOrEmpty(fujiascale) || !System.Text.RegularExpressions.Regex.IsMatch(fujiascale, @"^\d+?$"))
        {
            fujiascale = "1";
        }
        //积分商城
        string jifenbox = Request["jifenbox"];
        string jifenscale = Request["jifenscale"];
        string val1 = Request["val1"];
        string valpath1 = Request["valpath1"];
        string val2 = Request["val2"];
        string valpath2 = Request["valpath2"];
        // With points off, the scale is "1" and both variable names and file paths get these fixed
        // defaults, so the saved model always has values in them.
        if (string.IsNullOrEmpty(jifenbox))
        {
            jifenbox = "0";
            jifenscale = "1";
            val1 = "消费积分";      //默认变量
            valpath1 = "..\\QuestDiary\\充值积分\\消费积分Save.txt";
            val2 = "元宝消费";
            valpath2 = "..\\QuestDiary\\充值积分\\元宝消费Save.txt";           
        }
        else
        {
            jifenbox = "1";
            // With points on, nothing is defaulted: the scale must be digits, and all four
            // variable and path fields must be present, or the request ends.
            if (string.IsNullOrEmpty(jifenscale)|| !System.Text.RegularExpressions.Regex.IsMatch(jifenscale, @"^\d+?$"))
            {
                Response.Write("<script>alert('请正确填写积分比例！');history.go(-1);</script>");
                Response.End();
            }
            if (string.IsNullOrEmpty(val1) || string.IsNullOrEmpty(valpath1) || string.IsNullOrEmpty(val2) || string.IsNullOrEmpty(valpath2))
            {
                Response.Write("<script>alert('请正确填写变量及文件路径！');history.go(-1);</script>");
                Response.End();
            }
        }
        //押宝奖励 格式：金额,物品ID,装备名称|金额,物品ID,装备名称
        string zbeibox = Request["zbeibox"];
        string zbmoney = Request["zbmoney"];
        string givecommand = Request["givecommand"];
        string zbeiname = Request["zbeiname"];
        string zbeigive = string.Empty;
        // Any non-empty zbeibox counts as on. When it is off, zbeigive stays empty.
        if (string.IsNullOrEmpty(zbeibox))
        {
            zbeibox = "0";
        }
        else
        {
            zbeibox = "1";
            if (!string.IsNullOrEmpty(zbmoney))
            {
                // A comma after the first character means several rows: zbmoney, givecommand and
                // zbeiname are parallel comma lists.
                if (zbmoney.IndexOf(',') > 0)
                {
                    string[] moneys = zbmoney.Split(',');
                    string[] goods = givecommand.Split(',');
                    string[] names = zbeiname.Split(',');
                    for (int i = 0; i < moneys.Length; i++)
                    {
                        // A row is kept only if the amount is all digits and the item and name are
                        // non-empty. Each part is trimmed. For example, zbmoney "100,x,500",
                        // givecommand "a,b,c", zbeiname "n1,n2,n3" gives "100,a,n1|500,c,n3" after
                        // the trailing '|' is removed.
                        if (!string.IsNullOrEmpty(moneys[i]) && System.Text.RegularExpressions.Regex.IsMatch(moneys[i], @"^\d+?$") && !string.IsNullOrEmpty(goods[i]) && !string.IsNullOrEmpty(names[i]))
                        {
                            zbeigive += moneys[i].Trim() +","+ goods[i].Trim()+","+ names[i].Trim()+"|";
                        }
                    }
                    if (zbeigive.LastIndexOf('|') > 0)
                    {
                        zbeigive = zbeigive.Substring(0, zbeigive.Length - 1);
                    }
                }
                else
                {
                    // A single row is stored as amount,item,name. Only givecommand is trimmed
                    // here, and a failed check leaves zbeigive empty.
                    if (System.Text.RegularExpressions.Regex.IsMatch(zbmoney, @"^\d+?$") && !string.IsNullOrEmpty(givecommand) && !string.IsNullOrEmpty(zbeiname))
                    { 
                        zbeigive = zbmoney + "," + givecommand.Trim() + "," + zbeiname;
                    }
                }
            }
        }
        //充值礼包
        string jinbibox = Request["jinbibox"];
        string jinbimoney = Request["jinbimoney"];//<金额>,<游戏币数量>
        string jinbigive = Request["jinbigive"];
        string goldgive = string.Empty;
        // Any non-empty jinbibox counts as on. When it is off, goldgive stays empty.
        if (string.IsNullOrEmpty(jinbibox))
        {
            jinbibox = "0";
        }
        else
        {
            jinbibox = "1";
            if (!string.IsNullOrEmpty(jinbimoney))
            {
                // Several rows arrive as parallel comma lists of amounts and coin counts. Rows
                // where either value is not all digits are dropped.
                if (jinbimoney.IndexOf(',') > 0)
                {
                    string[] moneys = jinbimoney.Split(',');
                    string[] counts = jinbigive.Split(',');
                    for (int i = 0; i < moneys.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(moneys[i]) && !string.IsNullOrEmpty(counts[i]) && System.Text.RegularExpressions.Regex.IsMatch(moneys[i], @"^\d+?$") && System.Text.RegularExpressions.Regex.IsMatch(counts[i], @"^\d+?$"))
                        {
                            // For example, jinbimoney "10,50" with jinbigive "100,600" builds
                            // "10,100|50,600|", and the trim below turns it into "10,100|50,600".
                            goldgive += moneys[i] + "," + counts[i] + "|";
                        }
                    }
                    if (goldgive.LastIndexOf('|') > 0)
                    {
                        goldgive = goldgive.Substring(0, goldgive.Length - 1);
                    }
                }
                else
                {
                    // A single row becomes "amount,count" only when both values are all digits.
                    // Otherwise goldgive stays empty.
                    if (!string.IsNullOrEmpty(jinbigive) && System.Text.RegularExpressions.Regex.IsMatch(jinbimoney, @"^\d+?$") && System.Text.RegularExpressions.Regex.IsMatch(jinbigive, @"^\d+?$"))
                    {
                        goldgive = jinbimoney + "," + jinbigive;
                    }
                }
            }
        }
        string tipcount = Request["tipcount"];//提取数量
        // A missing or non-digit extract count defaults to "1".
        if (string.IsNullOrEmpty(tipcount) || !System.Text.RegularExpressions.Regex.IsMatch(tipcount, @"^\d+?$"))
        {
            tipcount = "1";
        }
        string gifttype = Request["gifttype"];//赠送类型
        // A missing or non-digit gift type defaults to "1", which picks the branch that copies the
        // per-channel fields as sent.
        if (string.IsNullOrEmpty(gifttype) || !System.Text.RegularExpressions.Regex.IsMatch(gifttype, @"^\d+?$"))
        {
            gifttype = "1";
        }
        //充值方式
        string wyzf = "";
        string zfb = "";
        string cft = "";
        string ltczk = "";
        string szxqgk = "";
        string szxdfk = "";
        string sdykt = "";
        string jwykt = "";
        string qbk = "";
        string ztykt = "";
        string jyykt = "";
        string wmykt = "";
        string wyykt = "";
        string shykt = "";
        string dxczk = "";
        string thykt = "";
        string wyzfk = "";
        string wyqsczk = "";
        string gyykt = "";
        string zyykt = "";
        string txykt = "";
        string dxzf = "";
        // Type 1 copies each channel field from the request unchanged. Any other numeric type
        // builds every channel string from the rows of the moneys list and the c-numbered lists.
        if (int.Parse(gifttype) == 1)  //如果是充值配置赠送方式
        {
            wyzf = Request["wyzf"];
            zfb = Request["zfb"];
            cft = Request["cft"];
            ltczk = Request["ltczk"];
            szxqgk = Request["szxqgk"];
            szxdfk = Request["szxdfk"];
            sdykt = Request["sdykt"];
            jwykt = Request["jwykt"];
            qbk = Request["qbk"];
            ztykt = Request["ztykt"];
            jyykt = Request["jyykt"];
            wmykt = Request["wmykt"];
            wyykt = Request["wyykt"];
            shykt = Request["shykt"];
            dxczk = Request["dxczk"];
            thykt = Request["thykt"];
            wyzfk = Request["wyzfk"];
            wyqsczk = Request["wyqsczk"];
            gyykt = Request["gyykt"];
            zyykt = Request["zyykt"];
            txykt = Request["txykt"];
            dxzf = Request["dxzf"];
        }
        else                          //如果是金额赠送游戏币
        {
            // Each c field is a comma list parallel to moneys. The pairing is fixed: c1 wyzf, c2
            // zfb, c3 cft, c8 ltczk, c7 szxqgk, c24 szxdfk, c9 to c23 in order from sdykt to
            // txykt, and c4 dxzf.
            string c1 = Request["c1"];
            string c2 = Request["c2"];
            string c3 = Request["c3"];
            string c8 = Request["c8"];
            string c7 = Request["c7"];
            string c24 = Request["c24"];
            string c9 = Request["c9"];
            string c10 = Request["c10"];
            string c11 = Request["c11"];
            string c12 = Request["c12"];
            string c13 = Request["c13"];
            string c14 = Request["c14"];
            string c15 = Request["c15"];
            string c16 = Request["c16"];
            string c17 = Request["c17"];
            string c18 = Request["c18"];
            string c19 = Request["c19"];
            string c20 = Request["c20"];
            string c21 = Request["c21"];
            string c22 = Request["c22"];
            string c23 = Request["c23"];
            string c4 = Request["c4"];
            //充值金额
            string moneys = Request["moneys"];
            // With no moneys list, every channel string stays empty in this branch.
            if (!string.IsNullOrEmpty(moneys))
            {
                string[] mstr = moneys.Split(',');
                string[] c1s = c1.Split(',');
                string[] c2s = c2.Split(',');
                string[] c3s = c3.Split(',');
                string[] c8s = c8.Split(',');
                string[] c7s = c7.Split(',');
                string[] c24s = c24.Split(',');
                string[] c9s = c9.Split(',');
                string[] c10s = c10.Split(',');
                string[] c11s = c11.Split(',');
                string[] c12s = c12.Split(',');
                string[] c13s = c13.Split(',');
                string[] c14s = c14.Split(',');
                string[] c15s = c15.Split(',');
                string[] c16s = c16.Split(',');
                string[] c17s = c17.Split(',');
                string[] c18s = c18.Split(',');
                string[] c19s = c19.Split(',');
                string[] c20s = c20.Split(',');
                string[] c21s = c21.Split(',');
                string[] c22s = c22.Split(',');
                string[] c23s = c23.Split(',');
                string[] c4s = c4.Split(',');
                for (int i = 0; i < mstr.Length; i++)
                {
                    // Each kept entry is "rowIndex:amount,value". The index is the position in
                    // moneys, so skipped rows leave gaps. For example, moneys "10,50" with c1
                    // ",200" gives wyzf "1:50,200".
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c1s[i]))
                    {
                        wyzf += i + ":" + mstr[i] + "," + c1s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c2s[i]))
                    {
                        zfb += i + ":" + mstr[i] + "," + c2s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c3s[i]))
                    {
                        cft += i + ":" + mstr[i] + "," + c3s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c8s[i]))
                    {
                        ltczk += i + ":" + mstr[i] + "," + c8s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c7s[i]))
                    {
                        szxqgk += i + ":" + mstr[i] + "," + c7s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c24s[i]))
                    {
                        szxdfk += i + ":" + mstr[i] + "," + c24s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c9s[i]))
                    {
                        sdykt += i + ":" + mstr[i] + "," + c9s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c10s[i]))
                    {
                        jwykt += i + ":" + mstr[i] + "," + c10s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c11s[i]))
                    {
                        qbk += i + ":" + mstr[i] + "," + c11s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c12s[i]))
                    {
                        ztykt += i + ":" + mstr[i] + "," + c12s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c13s[i]))
                    {
                        jyykt += i + ":" + mstr[i] + "," + c13s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c14s[i]))
                    {
                        wmykt += i + ":" + mstr[i] + "," + c14s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c15s[i]))
                    {
                        wyykt += i + ":" + mstr[i] + "," + c15s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c16s[i]))
                    {
                        shykt += i + ":" + mstr[i] + "," + c16s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c17s[i]))
                    {
                        dxczk += i + ":" + mstr[i] + "," + c17s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c18s[i]))
                    {
                        thykt += i + ":" + mstr[i] + "," + c18s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c19s[i]))
                    {
                        wyzfk += i + ":" + mstr[i] + "," + c19s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c20s[i]))
                    {
                        wyqsczk += i + ":" + mstr[i] + "," + c20s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c21s[i]))
                    {
                        gyykt += i + ":" + mstr[i] + "," + c21s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c22s[i]))
                    {
                        zyykt += i + ":" + mstr[i] + "," + c22s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c23s[i]))
                    {
                        txykt += i + ":" + mstr[i] + "," + c23s[i] + "|";
                    }
                    if (!string.IsNullOrEmpty(mstr[i]) && !string.IsNullOrEmpty(c4s[i]))
                    {
                        dxzf += i + ":" + mstr[i] + "," + c4s[i] + "|";
                    }
                }
                // Each channel string drops its trailing '|' the same way as the coordinate
                // string. Channels with no entries stay empty.
                if (wyzf.LastIndexOf('|') > 0)
                {
                    wyzf = wyzf.Substring(0, wyzf.Length - 1);
                }
                if (zfb.LastIndexOf('|') > 0)
                {
                    zfb = zfb.Substring(0, zfb.Length - 1);
                }
                if (cft.LastIndexOf('|') > 0)
                {
                    cft = cft.Substring(0, cft.Length - 1);
                }
                if (ltczk.LastIndexOf('|') > 0)
                {
                    ltczk = ltczk.Substring(0, ltczk.Length - 1);
                }
                if (szxqgk.LastIndexOf('|') > 0)
                {
                    szxqgk = szxqgk.Substring(0, szxqgk.Length - 1);
                }
                if (szxdfk.LastIndexOf('|') > 0)
                {
                    szxdfk = szxdfk.Substring(0, szxdfk.Length - 1);
                }
                if (sdykt.LastIndexOf('|') > 0)
                {
                    sdykt = sdykt.Substring(0, sdykt.Length - 1);
                }
                if (jwykt.LastIndexOf('|') > 0)
                {
                    jwykt = jwykt.Substring(0, jwykt.Length - 1);
                }
                if (qbk.LastIndexOf('|') > 0)
                {
                    qbk = qbk.Substring(0, qbk.Length - 1);
                }
                if (ztykt.LastIndexOf('|') > 0)
                {
                    ztykt = ztykt.Substring(0, ztykt.Length - 1);
                }
                if (jyykt.LastIndexOf('|') > 0)
                {
                    jyykt = jyykt.Substring(0, jyykt.Length - 1);
                }
                if (wmykt.LastIndexOf('|') > 0)
                {
                    wmykt = wmykt.Substring(0, wmykt.Length - 1);
                }
                if (wyykt.LastIndexOf('|') > 0)
                {
                    wyykt = wyykt.Substring(0, wyykt.Length - 1);
                }
                if (shykt.LastIndexOf('|') > 0)
                {
                    shykt = shykt.Substring(0, shykt.Length - 1);
                }
                if (dxczk.LastIndexOf('|') > 0)
                {
                    dxczk = dxczk.Substring(0, dxczk.Length - 1);
                }
                if (thykt.LastIndexOf('|') > 0)
                {
                    thykt = thykt.Substring(0, thykt.Length - 1);
                }
                if (wyzfk.LastIndexOf('|') > 0)
                {
                    wyzfk = wyzfk.Substring(0, wyzfk.Length - 1);
                }
                if (wyqsczk.LastIndexOf('|') > 0)
                {
                    wyqsczk = wyqsczk.Substring(0, wyqsczk.Length - 1);
                }
                if (gyykt.LastIndexOf('|') > 0)
                {
                    gyykt = gyykt.Substring(0, gyykt.Length - 1);
                }
                if (zyykt.LastIndexOf('|') > 0)
                {
                    zyykt = zyykt.Substring(0, zyykt.Length - 1);
                }
                if (txykt.LastIndexOf('|') > 0)
                {
                    txykt = txykt.Substring(0, txykt.Length - 1);
                }
                if (dxzf.LastIndexOf('|') > 0)
                {
                    dxzf = dxzf.Substring(0, dxzf.Length - 1);
                }
            }
        }
        // All parse calls below need integer strings. The checks and defaults above guarantee this
        // for every field except gametype and fujianame, which arrive unchecked.
        TemplateModel tm = new TemplateModel();
        tm.UserId = userID;
        tm.TemplateName = configname;
        tm.gametype = int.Parse(gametype);
        tm.GameName = "";
        tm.CurrencyType = int.Parse(moneytype);
        tm.CurrencyName = moneyname;
        tm.NPCName = npcname;
        tm.NPCCoordinate = npccoordinate;
        // A charge ratio of 0 passes the digit check but is stored as 1.
        int rechargeProportion = int.Parse(scale);
        if (rechargeProportion == 0)
        {
            rechargeProportion = 1;
        }
        tm.RechargeProportion = rechargeProportion;
        tm.IsPresentation = int.Parse(fujiabox);
        tm.ShowName = int.Parse(fujianame);
        tm.ScriptName = scriptName;
        tm.ReProportion = int.Parse(fujiascale);
        tm.IsIntegration = int.Parse(jifenbox);
        // Point ratio 0 is stored as 1, the same as the charge ratio.
        int inProportion = int.Parse(jifenscale);
        if (inProportion == 0)
        {
            inProportion = 1;
        }
        tm.InProportion = inProportion;
        tm.name1 = val1;          //充值积分设置
        tm.address1 = valpath1;
        tm.name2 = val2;
        tm.address2 = valpath2;
        tm.IsIncentivegift = int.Parse(zbeibox);   //押宝投注奖励设置
        tm.Incentivegift = zbeigive;
        tm.IsRechargeMoneyGift = int.Parse(jinbibox);   //充值礼包设置
        tm.RechargeMoney = goldgive;
        // IncentiveMonye is always saved as 0 from this page.
        tm.IncentiveMonye = 0;
        tm.tiqunum = int.Parse(tipcount);
        tm.PresentationType = int.Parse(gifttype);//充值赠送类型
        tm.wyzf = wyzf;         //网银支付
        tm.zfb = zfb;           //支付宝支付
        tm.cft = cft;           //财付通
        tm.ltczk = ltczk;       //联通充值卡
        tm.szxqgk = szxqgk;
        tm.szxdfk = szxdfk;
        tm.sdykt = sdykt;
        tm.jwykt = jwykt;
        tm.qbk = qbk;           //Q币卡
        tm.ztykt = ztykt;
        tm.jyykt = jyykt;
        tm.wmykt = wmykt;
        tm.wyykt = wyykt;       //网易一卡通
        tm.shykt = shykt;
        tm.dxczk = dxczk;       //电信充值卡
        tm.thykt = thykt;
        tm.wyzfk = wyzfk;
        tm.wyqsczk = wyqsczk;
        tm.gyykt = gyykt;       //光宇一卡通
        tm.zyykt = zyykt;
        tm.txykt = txykt;
        tm.dxzf = dxzf;
        // The add time is the server's local time, formatted with a 24-hour clock.
        tm.addtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        string cztype = Request["cztype"];//操作类型
        // An empty cztype, or one that fails the pattern, saves nothing and only redirects to the
        // list. A cztype of 1 adds a template, and any other value that passes the pattern goes to
        // update.
        if (!string.IsNullOrEmpty(cztype) && System.Text.RegularExpressions.Regex.IsMatch(cztype, "^[1,2]$"))
        {
            if (int.Parse(cztype) == 1)//添加
            {
                // A positive return value from Temp_Add counts as success. Either way the page
                // alerts and returns to the list.
                int tid = TemplateBLL.Temp_Add(tm);
                if (tid > 0)
                {
                    Response.Write("<script>alert('模板添加成功！');location.href='serverConfigInfoList.aspx';</script>");
                    Response.End();
                }
                else
                {
                    Response.Write("<script>alert('模板添加失败！');location.href='serverConfigInfoList.aspx';</script>");
                    Response.End();
                }
            }
            else //修改
            {
                int mid = 0;
                // Update needs a non-zero integer mid. A missing or non-numeric mid, or a mid of
                // 0, gets the parameter error.
                if (int.TryParse(Request["mid"], out mid) && mid != 0)
                {
                    tm.ID = mid;
                    // The && short-circuits, so Temp_Update runs only when the stored template's
                    // UserId equals the session user. A template owned by someone else reports a
                    // failed update.
                    bool updated = TemplateBLL.Temp_GetModel(mid).UserId == userID && TemplateBLL.Temp_Update(tm);
                    if (updated)
                    {
                        Response.Write("<script>alert('模板修改成功！');location.href='serverConfigInfoList.aspx';</script>");
                        Response.End();
                    }
                    else
                    {
                        Response.Write("<script>alert('模板修改失败！');location.href='serverConfigInfoList.aspx';</script>");
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("<script>alert('参数错误！');location.href='serverConfigInfoList.aspx';</script>");
                    Response.End();
                }
            }
        }
        else
        {
            // Without a valid operation type, the page goes straight back to the list with no
            // alert.
            Response.Write("<script>location.href='serverConfigInfoList.aspx';</script>");
            Response.End();
        }
    }
}
