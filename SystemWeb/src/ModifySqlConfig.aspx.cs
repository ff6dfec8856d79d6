/*
 * Saves a game server template from posted form fields on requests that are not postbacks, after
 * the session login check has set userID. It validates the template name, currency name, recharge
 * scale, database name, port and account. It then collects per-channel gift settings, either as
 * raw form values or built from parallel comma lists. The values fill a TemplateSQLModel that is
 * updated when a nonzero mid names a template the user owns, or added otherwise. Every outcome,
 * validation failures included, is reported by writing an alert script and ending the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SystemBLL;
using SystemBLL.Template;
using System.Text.RegularExpressions;
using SystemModel.Template;
public partial class UserApp_ModifySqlConfig : System.Web.UI.Page
{
    /// <summary>
    /// Set from the session by CheckUser. It is stamped on saved templates and compared with the
    /// stored owner when editing.
    /// </summary>
    protected int userID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Must run before InitData so that userID is filled. When the session check fails, the
        // response ends before any form data is read.
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }
    /// <summary>
    /// 检查用户是否登陆
    /// </summary>
    private void CheckUser()
    {
        try
        {
            // A null session entry throws on ToString and a non-numeric value throws in ToInt32,
            // so both cases reach the catch.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            // Ending the response here keeps the rest of the page from running with userID still
            // 0.
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 初始化游戏参数
    /// </summary>
    private void InitData()
    {
        #region 截取表单值
        #region 获取游戏基本参数信息
        //模板名称
        string configName = Request["configname"];
        // Each failed check writes an alert that sends the browser back one page, then ends the
        // response without saving anything.
        if (string.IsNullOrEmpty(configName))
        {
            Response.Write("<script>alert('模板名称不能为空！');history.go(-1);</script>");
            Response.End();
            return;
        }
        //游戏货币
        string moneyName = Request["moneyname"];
        if (string.IsNullOrEmpty(moneyName))
        {
            Response.Write("<script>alert('游戏币名称不能为空！');history.go(-1);</script>");
            Response.End();
            return;
        }
        string scale = Request["scale"];
        // The anchored pattern accepts only a run of digits; the lazy quantifier changes nothing
        // here. An absent field is null, which Regex.IsMatch rejects by throwing rather than by
        // returning false.
        if (!Regex.IsMatch(scale, @"^\d+?$"))
        {
            Response.Write("<script>alert('请正确填写充值比例！');history.go(-1);</script>");
            Response.End();
            return;
        }
        // A scale of "0" or "000" is stored as 1. A digit string too large for int makes int.Parse
        // throw here.
        if (int.Parse(scale) == 0)
            scale = "1";
        #endregion
        #region 获取数据库链接信息
        // sqltype gets no check at this point; it is first parsed when the model is filled.
        string sqltype = Request["sqltype"];
        string dbname = Request["dbname"];
        if (string.IsNullOrEmpty(dbname))
        {
            Response.Write("<script>alert('数据库名称不能为空！');history.go(-1);</script>");
            Response.End();
            return;
        }
        string dbport = Request["dbport"];
        // This uses the same digits-only rule as scale, and dbport is later parsed with int.Parse.
        if (!Regex.IsMatch(dbport, @"^\d+?$"))
        {
            Response.Write("<script>alert('请正确填写数据库端口！');history.go(-1);</script>");
            Response.End();
            return;
        }
        string dbuser = Request["dbuser"];
        if (string.IsNullOrEmpty(dbuser))
        {
            Response.Write("<script>alert('请正确填写数据库账号！');history.go(-1);</script>");
            Response.End();
            return;
        }
        // The database password, and the custom SQL below, are taken as given and may be empty or
        // null.
        string dbpwd = Request["dbpwd"];
        #endregion
        #region 获取游戏自定义SQL语句
        string diysql = Request["diysql"];
        #endregion
        #region 获取渠道商品配置信息
        string gifttype = Request["gifttype"];
        // An absent value, or anything other than a single matching character, falls back to "1",
        // the raw per-channel mode.
        if (string.IsNullOrEmpty(gifttype) || !System.Text.RegularExpressions.Regex.IsMatch(gifttype, @"^[0,1]$"))
            gifttype = "1";
        // Each variable holds one payment channel's setting and starts empty, so a channel left
        // unfilled below is saved as an empty string.
        string wyzf = "", zfb = "", cft = "", ltczk = "", szxqgk = "", szxdfk = "", sdykt = "", jwykt = "", qbk = "", ztykt = "", jyykt = "", wmykt = "", wyykt = "",
            shykt = "", dxczk = "", thykt = "", wyzfk = "", wyqsczk = "", gyykt = "", zyykt = "", txykt = "", dxzf = "";
        // In mode 1 each channel's form field is copied as is. In mode 0 each channel's value is
        // built from the moneys list paired with one cN list.
        if (int.Parse(gifttype) == 1)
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
        else
        {
            // The cN lists are paired with channels by position, not by number: c8 feeds ltczk, c7
            // feeds szxqgk, c24 feeds szxdfk and c4 feeds dxzf.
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
            string moneys = Request["moneys"];

            // When moneys is absent or empty, every channel stays empty in mode 0.
            if (!string.IsNullOrEmpty(moneys))
            {
                // Precondition: every cN field must be present and have at least as many comma
                // items as moneys, because each list is indexed by the moneys position i.
                string[] moneysArr = moneys.Split(',');
                string[] c1Arr = c1.Split(',');
                string[] c2Arr = c2.Split(',');
                string[] c3Arr = c3.Split(',');
                string[] c8Arr = c8.Split(',');
                string[] c7Arr = c7.Split(',');
                string[] c24Arr = c24.Split(',');
                string[] c9Arr = c9.Split(',');
                string[] c10Arr = c10.Split(',');
                string[] c11Arr = c11.Split(',');
                string[] c12Arr = c12.Split(',');
                string[] c13Arr = c13.Split(',');
                string[] c14Arr = c14.Split(',');
                string[] c15Arr = c15.Split(',');
                string[] c16Arr = c16.Split(',');
                string[] c17Arr = c17.Split(',');
                string[] c18Arr = c18.Split(',');
                string[] c19Arr = c19.Split(',');
                string[] c20Arr = c20.Split(',');
                string[] c21Arr = c21.Split(',');
                string[] c22Arr = c22.Split(',');
                string[] c23Arr = c23.Split(',');
                string[] c4Arr = c4.Split(',');
                // Example: moneys "10,50,100" with c1 ",5,8" gives wyzf "1:50,5|2:100,8|".
                // Position 0 is skipped because c1's first item is empty, and each entry records
                // its tier position i.
                for (int i = 0; i < moneysArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c1Arr[i]))
                        wyzf = wyzf + i + ":" + moneysArr[i] + "," + c1Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c2Arr[i]))
                        zfb = zfb + i + ":" + moneysArr[i] + "," + c2Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c3Arr[i]))
                        cft = cft + i + ":" + moneysArr[i] + "," + c3Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c8Arr[i]))
                        ltczk = ltczk + i + ":" + moneysArr[i] + "," + c8Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c7Arr[i]))
                        szxqgk = szxqgk + i + ":" + moneysArr[i] + "," + c7Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c24Arr[i]))
                        szxdfk = szxdfk + i + ":" + moneysArr[i] + "," + c24Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c9Arr[i]))
                        sdykt = sdykt + i + ":" + moneysArr[i] + "," + c9Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c10Arr[i]))
                        jwykt = jwykt + i + ":" + moneysArr[i] + "," + c10Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c11Arr[i]))
                        qbk = qbk + i + ":" + moneysArr[i] + "," + c11Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c12Arr[i]))
                        ztykt = ztykt + i + ":" + moneysArr[i] + "," + c12Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c13Arr[i]))
                        jyykt = jyykt + i + ":" + moneysArr[i] + "," + c13Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c14Arr[i]))
                        wmykt = wmykt + i + ":" + moneysArr[i] + "," + c14Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c15Arr[i]))
                        wyykt = wyykt + i + ":" + moneysArr[i] + "," + c15Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c16Arr[i]))
                        shykt = shykt + i + ":" + moneysArr[i] + "," + c16Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c17Arr[i]))
                        dxczk = dxczk + i + ":" + moneysArr[i] + "," + c17Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c18Arr[i]))
                        thykt = thykt + i + ":" + moneysArr[i] + "," + c18Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c19Arr[i]))
                        wyzfk = wyzfk + i + ":" + moneysArr[i] + "," + c19Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c20Arr[i]))
                        wyqsczk = wyqsczk + i + ":" + moneysArr[i] + "," + c20Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c21Arr[i]))
                        gyykt = gyykt + i + ":" + moneysArr[i] + "," + c21Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c22Arr[i]))
                        zyykt = zyykt + i + ":" + moneysArr[i] + "," + c22Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c23Arr[i]))
                        txykt = txykt + i + ":" + moneysArr[i] + "," + c23Arr[i] + "|";
                    if (!string.IsNullOrEmpty(moneysArr[i]) && !string.IsNullOrEmpty(c4Arr[i]))
                        dxzf = dxzf + i + ":" + moneysArr[i] + "," + c4Arr[i] + "|";
                }
                // Each trim drops one trailing '|', so "1:50,5|2:100,8|" becomes "1:50,5|2:100,8".
                // An empty string is left alone because LastIndexOf returns -1.
                if (wyzf.LastIndexOf('|') > 0)
                    wyzf = wyzf.Substring(0, wyzf.Length - 1);
                if (zfb.LastIndexOf('|') > 0)
                    zfb = zfb.Substring(0, zfb.Length - 1);
                if (cft.LastIndexOf('|') > 0)
                    cft = cft.Substring(0, cft.Length - 1);
                if (ltczk.LastIndexOf('|') > 0)
                    ltczk = ltczk.Substring(0, ltczk.Length - 1);
                if (szxqgk.LastIndexOf('|') > 0)
                    szxqgk = szxqgk.Substring(0, szxqgk.Length - 1);
                if (szxdfk.LastIndexOf('|') > 0)
                    szxdfk = szxdfk.Substring(0, szxdfk.Length - 1);
                if (sdykt.LastIndexOf('|') > 0)
                    sdykt = sdykt.Substring(0, sdykt.Length - 1);
                if (jwykt.LastIndexOf('|') > 0)
                    jwykt = jwykt.Substring(0, jwykt.Length - 1);
                if (qbk.LastIndexOf('|') > 0)
                    qbk = qbk.Substring(0, qbk.Length - 1);
                if (ztykt.LastIndexOf('|') > 0)
                    ztykt = ztykt.Substring(0, ztykt.Length - 1);
                if (jyykt.LastIndexOf('|') > 0)
                    jyykt = jyykt.Substring(0, jyykt.Length - 1);
                if (wmykt.LastIndexOf('|') > 0)
                    wmykt = wmykt.Substring(0, wmykt.Length - 1);
                if (wyykt.LastIndexOf('|') > 0)
                    wyykt = wyykt.Substring(0, wyykt.Length - 1);
                if (shykt.LastIndexOf('|') > 0)
                    shykt = shykt.Substring(0, shykt.Length - 1);
                if (dxczk.LastIndexOf('|') > 0)
                    dxczk = dxczk.Substring(0, dxczk.Length - 1);
                if (thykt.LastIndexOf('|') > 0)
                    thykt = thykt.Substring(0, thykt.Length - 1);
                if (wyzfk.LastIndexOf('|') > 0)
                    wyzfk = wyzfk.Substring(0, wyzfk.Length - 1);
                if (wyqsczk.LastIndexOf('|') > 0)
                    wyqsczk = wyqsczk.Substring(0, wyqsczk.Length - 1);
                if (gyykt.LastIndexOf('|') > 0)
                    gyykt = gyykt.Substring(0, gyykt.Length - 1);
                if (zyykt.LastIndexOf('|') > 0)
                    zyykt = zyykt.Substring(0, zyykt.Length - 1);
                if (txykt.LastIndexOf('|') > 0)
                    txykt = txykt.Substring(0, txykt.Length - 1);
                if (dxzf.LastIndexOf('|') > 0)
                    dxzf = dxzf.Substring(0, dxzf.Length - 1);
            }
        }
        #endregion
        #endregion

        TemplateSQLModel model = new TemplateSQLModel();
        model.UserId = userID;
        model.templatename = configName;
        model.CurrencyName = moneyName;
        model.ReProportion = int.Parse(scale);
        // sqltype has no earlier guard, so an absent or non-numeric value throws here.
        model.databasetype = int.Parse(sqltype);
        model.databasename = dbname;
        model.databaseport =int.Parse(dbport);
        model.dbuser = dbuser;
        model.dbpassword = dbpwd;
        model.yselsql = diysql;
        model.PresentationType = int.Parse(gifttype);
        model.wyzf = wyzf;
        model.zfb = zfb;
        model.cft = cft;
        model.ltczk = ltczk;
        model.szxqgk = szxqgk;
        model.szxdfk = szxdfk;
        model.sdykt = sdykt;
        model.jwykt = jwykt;
        model.qbk = qbk;
        model.ztykt = ztykt;
        model.jyykt = jyykt;
        model.wmykt = wmykt;
        model.wyykt = wyykt;
        model.shykt = shykt;
        model.dxczk = dxczk;
        model.thykt = thykt;
        model.wyzfk = wyzfk;
        model.wyqsczk = wyqsczk;
        model.gyykt = gyykt;
        model.zyykt = zyykt;
        model.txykt = txykt;
        model.dxzf = dxzf;
        // gametype is fixed at 3 for every template saved from this page.
        model.gametype = 3;
        // addtime is the server's local time as text. It is set on edits as well, because the same
        // model is passed to Update.
        model.addtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        //判断是否为编辑
        int gameid = 0;
        // A mid that parses to a nonzero integer selects edit mode. An absent, non-numeric or zero
        // mid means add.
        if (int.TryParse(Request["mid"], out gameid) && gameid != 0)
        {
            model.id = gameid;
            TemplateSQLModel old = TemplateSQLBLL.GetModel(gameid);
            // Update runs only when the stored template exists and belongs to the session user.
            // Short-circuiting means another user's id never reaches Update and is reported as a
            // failed edit.
            bool isOk = old != null && old.UserId == userID && TemplateSQLBLL.Update(model);
            if (isOk)
            {
                Response.Write("<script>alert('模板修改成功！');location.href='serverConfigInfoList.aspx';</script>");
                Response.End();
                return;
            }
            else
            {
                Response.Write("<script>alert('模板修改失败！');location.href='serverConfigInfoList.aspx';</script>");
                Response.End();
                return;
            }
        }
        else
        {
            // The add counts as successful only when a positive id is returned.
            int id = TemplateSQLBLL.Add(model);
            if (id > 0)
            {
                Response.Write("<script>alert('模板添加成功！');location.href='serverConfigInfoList.aspx';</script>");
                Response.End();
                return;
            }
            else
            {
                Response.Write("<script>alert('模板添加失败！');location.href='serverConfigInfoList.aspx';</script>");
                Response.End();
                return;
            }
        }
    }
}
