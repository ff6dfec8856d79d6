/*
 * Serves a game recharge page. Every request first decrypts the gameid parameter, loads that game
 * and its template, and binds Repeater1 with each payment channel's bonus text, built by getstr.
 * Three image buttons each check the account, confirmation and qq fields, then generate an order
 * number and write an order row through AddOrder or AddOrder_card. The bank and online handlers
 * then redirect to a payment page. The card handler posts every card itself and, for one gateway,
 * collects the replies into Session before redirecting to Result.aspx. The handlers share the
 * fields gid, money, passports and billNo, so each must be set before the order and send methods
 * that read them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using SystemBLL.Game;
using SystemModel.Game;
using SystemModel.Order;
using SystemBLL.Order;
using SystemModel.User;
using SystemBLL.User;
using SystemModel.Sys;
using SystemBLL.Sys;
using SystemComm;
using System.Net;

public partial class payment_template_4_center : System.Web.UI.Page
{
    /// <summary>
    /// Game name, taken from the game row both in InitData and again in the click handlers; klsends
    /// copies it into the pay state kept in Session.
    /// </summary>
    public string gamename = "";
    /// <summary>
    /// Template loaded by InitData; it stays null when the game row has no nonzero numeric
    /// TempletID. The channel loop in InitData reads its gametype and ID.
    /// </summary>
    public SystemModel.Template.TemplateModel tmodel = null;
    /// <summary>
    /// Bonus text for the channel whose network code is "wyzf", passed through getstr when it is
    /// not empty.
    /// </summary>
    public string indexpay = "";

    /// <summary>
    /// Decrypted game id; it stays 0 when gameid is missing or fails to parse. Every click handler
    /// looks the game up again by this value.
    /// </summary>
    protected int gid = 0;
    /// <summary>
    /// Recharge amount typed by the user. AddOrder uses it for the currency count, actmoney and
    /// sysPrice, and it is part of the text hashed into orderSign.
    /// </summary>
    protected decimal money = 0;
    protected string passports = "";
    /// <summary>
    /// The gameid query value exactly as received, before spaces are turned back into plus signs.
    /// </summary>
    public string encryptgid = "";
    /// <summary>
    /// Message board state of the game owner's user, looked up by that user's id in InitData.
    /// </summary>
    public int swith = 0;
    /// <summary>
    /// Amount after the bonus is applied; AddOrder sets it and stores it as the order's
    /// totoalprice.
    /// </summary>
    protected decimal actmoney = 0;
    /// <summary>
    /// 订单编号
    /// </summary>
    string billNo = "";

    protected string siteName = "";
    protected string siteUrl = "";
    protected string isBank = "";
 
    /// <summary>
    /// Label for the in-game currency.
    /// </summary>
    protected string Currency = "元宝";

    //63支付预留值
    string customerID = "";
    /// <summary>
    /// Fields 47 to 57 carry one card's request data from SendKlPay to klsends; SendKlPay fills
    /// them and builds the sign from them before klsends posts them.
    /// </summary>
    string key = "";
    string billMoney = "";
    string cardType = "";//卡类型
    string cardMoney = "";//卡面值
    string cardNum = "";
    string cardPass = "";
    string returnUrl = "";//返回URL
    string remark = "";//备注
    string mark = "";//markType
    string sign = "";//签名
    string postAddress = ""; //提交地址

    /// <summary>
    /// Number of card replies expected. klsends redirects to Result.aspx once cardnumbersresult
    /// equals it, and SendRalvatecCard opens a separate iframe for each card when it is above 1.
    /// </summary>
    protected int sendcardnumber = 0;
    /// <summary>
    /// Count of card replies received so far; klsends increments it.
    /// </summary>
    protected int cardnumbersresult = 0;
    /// <summary>
    /// The four strings 61 to 64 hold one '|'-terminated entry per card reply, in reply order, and
    /// are copied to Session after every reply.
    /// </summary>
    protected string OrderNoResult = "";
    protected string suborderstate = "";
    protected string errmessage = "";
    protected string sendcardnumberstr = "";
    /// <summary>
    /// InitData runs on every request, postbacks included. Because Load comes before postback
    /// events, gid and tmodel are already set when a click handler runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitData();

        if (!IsPostBack)
        {

        }
    }
    private void InitData()
    {
        
        // Request's indexer also searches form fields, cookies and server variables, not only the
        // query string.
        string idparam = Request["gameid"];
        encryptgid = idparam;
        if (!String.IsNullOrEmpty(idparam))
        {
            try
            {
                // A '+' in a query value that was not encoded arrives as a space, so the plus
                // signs are put back before decrypting.
                string decrypt_id = SystemComm.Encry.Decrypt(idparam.Replace(' ', '+'), "CHANGEME");
               
                string templateid = "";
                string userid = "";
                // When the decrypted text is not a nonzero integer, nothing is loaded and the
                // repeater is left unbound.
                if (int.TryParse(decrypt_id, out gid) && gid != 0)
                {
                    GameInfoModel gm = new GameInfoModel();
                    gm.id = gid;
                    DataSet getgds = GameInfoDLL.GetGames(gm);
                    // Only the first matching game row is used.
                    if (getgds.Tables[0].Rows.Count > 0)
                    {
                        gamename = getgds.Tables[0].Rows[0]["gameName"].ToString();
                        templateid = getgds.Tables[0].Rows[0]["TempletID"].ToString();
                        int tempid = 0;
                        if (int.TryParse(templateid, out tempid) && tempid != 0)
                        {
                            //找到模板值
                            tmodel = SystemBLL.Template.TemplateBLL.Temp_GetModel(tempid);
                        }
                        userid = getgds.Tables[0].Rows[0]["userID"].ToString();
                        // int.Parse throws on a non-numeric userID; the catch at the end of this
                        // method wraps that error.
                        swith = SystemBLL.User.UserInfoBLL.GetSwithMessageBoardState(int.Parse(userid));

                        int userid_int = 0;
                        if (int.TryParse(userid, out userid_int) && userid_int != 0)
                        {
                            PayListModel pm = new PayListModel();
                            pm.userID = userid_int;
                            // Loads the owner's payment channels and copies each one into a new
                            // table with four string columns for the repeater.
                            DataSet ds = PayListDLL.GetUserPayList_close(pm);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                //检查渠道是否折扣信息是否是0；0则显示关闭按钮
                                DataTable newtable = new DataTable();
                                newtable.Columns.Add("pname");
                                newtable.Columns.Add("persent");
                                newtable.Columns.Add("id");
                                newtable.Columns.Add("RechargeProportion");
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    DataRow dr = newtable.NewRow();
                                    dr["pname"] = ds.Tables[0].Rows[i]["pname"].ToString();
                                    dr["id"] = ds.Tables[0].Rows[i]["id"].ToString();
                                    // Template gametype 3 chooses the "_sql" variants of the
                                    // percent and proportion lookups; any other value uses the
                                    // plain ones. Both pairs take the channel's network code and
                                    // the template ID.
                                    if (tmodel.gametype != 3)
                                    {
                                        // Only the first cell of the first row returned is read,
                                        // and getstr turns it into HTML list items.
                                        dr["persent"] = getstr(PayListDLL.getPaypersent(ds.Tables[0].Rows[i]["network"].ToString(), tmodel.ID).Tables[0].Rows[0][0].ToString());
                                        dr["RechargeProportion"] = PayListDLL.getPay_RechargeProportion(tmodel.ID).Tables[0].Rows[0]["RechargeProportion"].ToString();
                                        // The "wyzf" channel also keeps its bonus text in
                                        // indexpay. The non-empty check skips getstr when there is
                                        // no text.
                                        if (ds.Tables[0].Rows[i]["network"].ToString() == "wyzf")
                                        {
                                            indexpay = PayListDLL.getPaypersent(ds.Tables[0].Rows[i]["network"].ToString(), tmodel.ID).Tables[0].Rows[0][0].ToString();
                                            if (!String.IsNullOrEmpty(indexpay))
                                            {
                                                indexpay = getstr(indexpay);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        dr["persent"] = getstr(PayListDLL.getPayperset_sql(ds.Tables[0].Rows[i]["network"].ToString(), tmodel.ID).Tables[0].Rows[0][0].ToString());
                                        dr["RechargeProportion"] = PayListDLL.getPay_RechargeProportion_sql(tmodel.ID).Tables[0].Rows[0]["RechargeProportion"].ToString();

                                        if (ds.Tables[0].Rows[i]["network"].ToString() == "wyzf")
                                        {
                                            indexpay = PayListDLL.getPayperset_sql(ds.Tables[0].Rows[i]["network"].ToString(), tmodel.ID).Tables[0].Rows[0][0].ToString();
                                            if (!String.IsNullOrEmpty(indexpay))
                                            {
                                                indexpay = getstr(indexpay);
                                            }
                                        }

                                    }
                                    newtable.Rows.Add(dr);
                                }
                                // Binds the copied channel rows; this runs only when the owner has
                                // at least one channel.
                                Repeater1.DataSource = newtable;
                                Repeater1.DataBind();
                            }
                            
                        }
                     }
                 }
              
            }
            catch (Exception ex)
            {
                // Any failure in the lookups becomes a new exception; only the original message is
                // carried over, after the prefix text.
                throw new Exception("参数错误:" + ex.Message);
            }
           
        }
        else
        {
            // Without gameid the page shows an alert, goes back one history step, and Response.End
            // stops the request.
            Response.Write("<script>alert('请选择充值区服！');history.go(-1);</script>");
            Response.End();
        }
    }

    /// <summary>
    /// 获取网站名称
    /// </summary>
    private void GetSiteName()
    {
        // Fills siteName from the system settings.
        siteName = SysBLL.getSiteName();
    }

    /// <summary>
    /// 获取网站链接
    /// </summary>
    private void GetSiteUrl()
    {
        // Fills siteUrl from the system settings.
        siteUrl = SysBLL.getSiteURL();
    }
    /// <summary>
    /// 更具字符串生成字符
    /// </summary>
    public string getstr(string input)
    {
        // Input holds entries split by '|'. Each entry is flag, amount and percent, separated by
        // ',' or ':'. A flag of 0 gives the "less than" wording and any other flag the "at least"
        // wording. For example, "1:100:5|0:50:2" gives two items, at least 100 with 5% and less
        // than 50 with 2%.
        string output = "";
        // IndexOf must be above 0, so a separator at position 0 does not count. Empty pieces, such
        // as after a trailing '|', are skipped.
        if (input.IndexOf('|') > 0)
        {
            string[] items = input.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                if (!String.IsNullOrEmpty(items[i]))
                {
                    string item = items[i].Replace(':', ',');
                    string[] parts = item.Split(',');
                    // A non-numeric flag makes int.Parse throw, and an entry with fewer than three
                    // parts makes the index access throw.
                    if (int.Parse(parts[0]) == 0)
                    {
                        output = output + "<li>充值不足<font color=#FF6600>" + parts[1] + "</font>元赠送<font color=#FF0000>" + parts[2] + "%</font></li>";
                    }
                    else
                    {
                        output = output + "<li>充值满<font color=#FF6600>" + parts[1] + "</font>元赠送<font color=#FF0000>" + parts[2] + "%</font></li>";
                    }
                }
            }
        }
        else if (input.IndexOf(',') > 0)
        {
            string item = input.Replace(':', ',');
            string[] parts = item.Split(',');
            if (int.Parse(parts[0]) == 0)
            {
                output = output + "<li>充值不足<font color=#FF6600>" + parts[1] + "</font>元赠送<font color=#FF0000>" + parts[2] + "%</font></li>";
            }
            else
            {
                output = output + "<li>充值满<font color=#FF6600>" + parts[1] + "</font>元赠送<font color=#FF0000>" + parts[2] + "%</font></li>";
            }
        }
        else
        {
            // Plain text, such as a bare percent, is returned as it is.
            output = input;
        }
        return output;
    }
    /// <summary>
    /// 添加订单
    /// </summary>
    /// <param name="paylisttype">支付类型</param>
    /// <param name="templatemodel">模板信息</param>
    /// <returns>返回订单ID</returns>
    private int AddOrder(string zfpay, int paylisttype, SystemModel.Template.TemplateModel templatemodel)
    {
        try
        {
            // Builds and inserts one order for bank or online payment. It reads the fields gid,
            // money, passports, billNo and qq, sets actmoney, and returns the value from
            // OrderBLL.InsertData.
            PayModel payInfo = new PayModel();
            payInfo.payType = paylisttype;
            payInfo.gameID = gid;
            DataSet paylistData = PayBLL.GetPayGameInfo(payInfo);
            // Amount of in-game currency given per unit of money.
            int rechargeProportion = templatemodel.RechargeProportion;
            decimal bonusCount = 0;
            try
            {
                // An empty bonus string counts as zero.
                if (String.IsNullOrEmpty(zfpay))
                {
                    zfpay = "0";
                }
                if (templatemodel.PresentationType == 1)
                {
                    bonusCount = decimal.Parse(rechargeProportion.ToString()) * (decimal.Parse(zfpay) / 100);    
                }
                else if(templatemodel.PresentationType == 0)
                {
                    // PresentationType 0 gets the bonus from Order.getgudingmoney; types other
                    // than 0 or 1 get no bonus. A parse failure inside this block also leaves the
                    // bonus at 0.
                    bonusCount = Order.getgudingmoney(zfpay, rechargeProportion, money);
                }
                else
                {
                    bonusCount = 0;
                }
            }
            catch
            {
                bonusCount = 0;
            }

            // Base count is proportion times money. For example, proportion 10 and money 50 give
            // 500, and any bonus is added on top.
            decimal ybnum = decimal.Parse(rechargeProportion.ToString()) * money;
            if (bonusCount != 0)
            {
                ybnum = bonusCount + ybnum;
            }

            // Type 1 adds a percent of money; for example, money 100 with zfpay "5" gives 105.
            // Unlike the bonus step, this parse is outside the inner try, so a non-numeric zfpay
            // throws out of AddOrder.
            if (templatemodel.PresentationType == 1)
            {
                actmoney = money + money * (decimal.Parse(zfpay) / 100);   
            }
            else if(templatemodel.PresentationType == 0)
            {
                actmoney = money + Order.GetGudingTotalMoney(zfpay, money);   
            }
            else
            {
                actmoney = money;
            }

            //项目收费
            payInfo.gameUserName = passports;
            GameInfoModel gm = new GameInfoModel();
            gm.id = payInfo.gameID;
            // Id of the game owner, read from the table named "ds".
            int gameUserId = Convert.ToInt32(GameInfoDLL.GetGames(gm).Tables["ds"].Rows[0]["userID"].ToString());
            decimal userPercentage = 0;
            AwardModel am = new AwardModel();
            am.userID = gameUserId;
            am.pid = paylisttype;
            // The owner's own percentage for this pay type is tried first. If that row is missing
            // or does not parse, the pay type's default percentage is used.
            DataSet pdata = PayListDLL.GetUserCard(am);
            try
            {
                userPercentage = decimal.Parse(pdata.Tables["ds"].Rows[0]["percentage"].ToString());
            }
            catch
            {
                PayListModel pm = new PayListModel();
                pm.id = payInfo.payType;
                userPercentage = decimal.Parse(PayListDLL.GetPayTypeInfo(pm).Tables["ds"].Rows[0]["percentage"].ToString());
            }
            //财付通折扣
            decimal agentPercentage = 0;
            decimal agentPrice = 0;
            decimal sysPrice = 0;
            decimal totalPrice = 0;
            PayListModel pm1 = new PayListModel();
            pm1.id = payInfo.payType;
            // The pay type's cost gives the system share. For example, cost 5 and user percentage
            // 3 on money 100 give (5-3-0)/100*100 = 2. A cost of 0 gives a system share of 0.
            totalPrice = decimal.Parse(PayListDLL.GetPayTypeInfo(pm1).Tables["ds"].Rows[0]["cost"].ToString());
            if (totalPrice != 0)
            {
                sysPrice = ((totalPrice - userPercentage - agentPercentage) / 100) * money;
            }
            else
            {
                sysPrice = 0;
            }

            //支付信息
            OrderModel om = new OrderModel();
            om.userID = gameUserId;
            om.gameID = payInfo.gameID;
            om.gameUser = payInfo.gameUserName;
            om.qq = qq.Text.Trim();
            om.orderNo = billNo;
            om.state = 0;
            om.agentState = 0;
            om.status = 0;
            om.price = money;
            // Convert.ToInt32 rounds a decimal to the nearest integer, with halves going to the
            // even number.
            om.ybCount = Convert.ToInt32(ybnum);
            // With percentage 3 and money 100 this gives "3.00 (3%)", since the decimal product
            // keeps two places.
            om.description = (userPercentage / 100) * money + " (" + userPercentage + "%)";
            om.userPrice = (userPercentage / 100) * money;
            om.agentPrice = agentPrice;
            om.sysPrice = sysPrice;
            om.totoalprice = actmoney;
            om.clientstate = 0;
            // Pay type 1 and 2 each get their own label; every other value gets the third label.
            if (paylisttype == 1)
            {
                om.type = "网银支付";
            }
            else if (paylisttype == 2)
            {
                om.type = "支付宝";
            }
            else
            { 
                om.type = "财付通";
            }

            om.sendCode = "";
            om.sendPass = "";
            om.createDate = DateTime.Now;
            // State, agentState, status and clientstate all start at 0 on a new order.
            return OrderBLL.InsertData(om);
        }
        catch (Exception err)
        {
            throw err;
        }
    }


    private int AddOrder_card(string zfpay, int paylisttype, decimal selmoney, string labPayType, string txtCardNo, string txtCardPass, SystemModel.Template.TemplateModel templatemodel)
    {

        try
        {
            // Same bonus and percentage steps as AddOrder, but price, userPrice and sysPrice use
            // the card face value selmoney. The order gets the type label and card number passed
            // in, ybCount and totoalprice are 0, and billNo must already hold this card's number.
            PayModel payInfo = new PayModel();
            payInfo.payType = paylisttype;
            payInfo.gameID = gid;
            DataSet paylistData = PayBLL.GetPayGameInfo(payInfo);
            int rechargeProportion = templatemodel.RechargeProportion;
            decimal bonusCount = 0;
            try
            {
                if (String.IsNullOrEmpty(zfpay))
                {
                    zfpay = "0";
                }
                if (templatemodel.PresentationType == 1)
                {
                    bonusCount = decimal.Parse(rechargeProportion.ToString()) * (decimal.Parse(zfpay) / 100);
                }
                else if (templatemodel.PresentationType == 0)
                {
                    bonusCount = Order.getgudingmoney(zfpay, rechargeProportion, money);
                }
                else
                {
                    bonusCount = 0;
                }
            }
            catch
            {
                bonusCount = 0;
            }

            decimal ybnum = decimal.Parse(rechargeProportion.ToString()) * money;
            if (bonusCount != 0)
            {
                ybnum = bonusCount + ybnum;
            }
            //项目收费
            payInfo.gameUserName = passports;
            GameInfoModel gm = new GameInfoModel();
            gm.id = payInfo.gameID;
            int gameUserId = Convert.ToInt32(GameInfoDLL.GetGames(gm).Tables["ds"].Rows[0]["userID"].ToString());
            decimal userPercentage = 0;

            AwardModel am = new AwardModel();
            am.userID = gameUserId;
            am.pid = payInfo.payType;
            DataSet pdata = PayListDLL.GetUserCard(am);
            try
            {
                // As in AddOrder, the pay type's default percentage is used when the owner has no
                // usable percentage row.
                userPercentage = decimal.Parse(pdata.Tables["ds"].Rows[0]["percentage"].ToString());
            }
            catch 
            {
                PayListModel pm = new PayListModel();
                pm.id = payInfo.payType;
                userPercentage = decimal.Parse(PayListDLL.GetPayTypeInfo(pm).Tables["ds"].Rows[0]["percentage"].ToString());
            }
            //财付通折扣
            decimal agentPercentage = 0;
            decimal agentPrice = 0;
            decimal sysPrice = 0;
            decimal totalPrice = 0;
            PayListModel pm1 = new PayListModel();
            pm1.id = payInfo.payType;
            totalPrice = decimal.Parse(PayListDLL.GetPayTypeInfo(pm1).Tables["ds"].Rows[0]["cost"].ToString());
            if (totalPrice != 0)
            {
                // For example, cost 6 and user percentage 4 on a card worth 30 give (6-4)/100*30 =
                // 0.6.
                sysPrice = ((totalPrice - userPercentage - agentPercentage) / 100) * selmoney;
            }
            else
            {
                sysPrice = 0;
            }

            //支付信息
            OrderModel om = new OrderModel();
            om.userID = gameUserId;
            om.gameID = payInfo.gameID;
            om.gameUser = payInfo.gameUserName;
            om.orderNo = billNo;
            om.state = 0;
            om.agentState = 0;
            om.status = 0;
            om.price = selmoney;
            om.ybCount = 0;
            om.description = (userPercentage / 100) * selmoney + " (" + userPercentage + "%)";
            om.userPrice = (userPercentage / 100) * selmoney;
            om.agentPrice = agentPrice;
            om.sysPrice = sysPrice;
            om.type = labPayType;
            om.sendCode = txtCardNo;
            om.createDate = DateTime.Now;
            om.qq = qq.Text.Trim();
            om.sendPass = "";
            om.clientstate = 0;
            om.totoalprice = 0;

            return OrderBLL.InsertData(om);
        }
        catch (Exception err)
        {
            throw err;
        }
    }
    
    /// <summary>
    /// Bank payment: checks the input, picks the gateway and order number format, inserts the
    /// order, then redirects with billNo, money and a short sign.
    /// </summary>
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        //对参数进行合法性检查写这儿
        passports = passport.Text.Trim();
        if (String.IsNullOrEmpty(passports))
        {
            Response.Write("<script>alert('账号必须填写！')</script>");
            return;
        }
        string surepassport = sureport.Text.Trim();
        if (passports != surepassport)
        {
            Response.Write("<script>alert('玩家账号和确认账号不一致！')</script>");
            return;
        }
        string qqs = qq.Text.Trim();
        if (!string.IsNullOrEmpty(qqs))
        {
            // Because the pattern is anchored, the lazy quantifier still has to match the whole
            // string, so only one or more digits pass.
            if (!System.Text.RegularExpressions.Regex.IsMatch(qqs, @"^\d+?$"))
            {
                Response.Write("<script>alert('请正确填写QQ号码！')</script>");
                return;
            }
        }
        string banktypes = banktype.SelectedValue.Trim();
        if (String.IsNullOrEmpty(banktypes))
        {
            Response.Write("<script>alert('请选择充值银行！')</script>");
            return;
        }
        int enteredMoney = 0;
        // The amount must parse as a nonzero int, so "10.5" is rejected. It is then read again as
        // a decimal for money.
        if (!int.TryParse(czmoney.Text.Trim(), out enteredMoney) || enteredMoney == 0)
        {
            Response.Write("<script>alert('请正确填写充值金额！')</script>");
            return;
        }

        money = decimal.Parse(czmoney.Text.Trim());
        string isBank = "bank";
        PayListModel pm2 = new PayListModel();
        //，公司账户的Key信息只读，用接收到的支付类型id读取本账号的Key
        pm2.id = 1;
        DataSet paykeydata = PayListDLL.GetInterfaceInfo(pm2);
        string interfaceType = paykeydata.Tables["ds"].Rows[0]["pType"].ToString().Trim();
        if (interfaceType == "ralvaTec")
        {
            billNo = Order.GetCardBillno();
            isBank = "ralvaTec";

        }
        else if (interfaceType == "bank")
        {
            DateTime dt = System.DateTime.Now;
            string date = dt.ToString("yyyyMMdd");
            string second = dt.ToString("HHmmss");
            // The number is the date as yyyyMMdd, then the interface customerID, then the time as
            // HHmmss.
            billNo = date + paykeydata.Tables["ds"].Rows[0]["customerID"].ToString().Trim() + second;
            isBank = "bank";
        }
        else if (interfaceType == "jxpay")
        {
            billNo = Order.GetCardBillno();
            isBank = "jxpay";
        }
        else if (interfaceType == "ykpay")
        {
            billNo = Order.GetCardBillno();
            isBank = "ykpay";
        }
        else if (interfaceType == "51Card")
        {
            billNo = Order.GetCardBillno();
            isBank = "51Card";
        }
        else if (interfaceType == "ips")
        {
            billNo = Order.GetCardBillno();
            isBank = "ips";
        }
        else if (interfaceType == "kuaibao")
        {
            billNo = Order.GetCardBillno();
            isBank = "kuaibao";
        }
        else if (interfaceType == "70card")
        {
            billNo = Order.GetCardBillno();
            isBank = "70card";
        }
        else if (interfaceType == "cardla")
        {
            billNo = Order.GetCardBillno();
            isBank = "cardla";
        }
        else
        {
            // An unknown pType writes a message and Response.End ends the request, so no order is
            // created.
            Response.Write("网银支付未设置或者设置错误，请联系平台管理员设置");
            Response.End();
        }


        // The game and template are read again because the handler needs the template's wyzf
        // bonus. AddOrder needs billNo and money, which are both set above.
        string templateid_w = "";
        GameInfoModel gm_w = new GameInfoModel();
        gm_w.id = gid;
        DataSet getgds_w = GameInfoDLL.GetGames(gm_w);
        if (getgds_w.Tables[0].Rows.Count > 0)
        {
            gamename = getgds_w.Tables[0].Rows[0]["gameName"].ToString();
            templateid_w = getgds_w.Tables[0].Rows[0]["TempletID"].ToString();
            int tempid_w = 0;
            if (int.TryParse(templateid_w, out tempid_w) && tempid_w != 0)
            {
                SystemModel.Template.TemplateModel tm_w = SystemBLL.Template.TemplateBLL.Temp_GetModel(tempid_w);
                AddOrder(tm_w.wyzf, 1, tm_w);
            }
            else
            {
                Response.Write("<script>alert('请选择游戏分区！');history.go(-1);</script>");
                // A game without a nonzero template id gets an alert and no order.
                Response.End();
            }
        }
        else
        {
            Response.Write("<script>alert('请选择游戏分区！');history.go(-1);</script>");
            Response.End();
        }
        // Takes ten characters from index 5 of the lowercase MD5 of billNo followed by money's
        // text. For money 100, the hashed text is billNo plus "100".
        string orderSign = Encrypt.MD5Encrypt(billNo + money).ToLower().Substring(5, 10);

        // "jxpay" has no branch of its own, so it reaches the last else. The "kuaibao" branch
        // sends no Order parameter.
        if (isBank == "ralvaTec")
        {
            Response.Redirect("../../pay/RalvaTec/bank/idx.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&banktype=" + banktypes);
        }
        else if (isBank == "bank")
        {
                Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign);
        }
        else if (isBank == "ykpay")
        {
            Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=" + banktypes);
        }
        else if (isBank == "51Card")
        {
            Response.Redirect("../../Pay/721k/Send_Bank.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=" + banktypes);
        }
        else if (isBank == "ips")
        {
            Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=" + banktypes);
        }
        else if (isBank == "kuaibao")
        {
            Response.Redirect("../../Pay/721k/bank/Send.aspx?billNo=" + billNo + "&money=" + money + "&type=" + banktypes);
        }
        else if (isBank == "70card")
        {
            Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=" + banktypes);
        }
        else if (isBank == "cardla")
        {
            Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=" + banktypes);
        }
        else
        {
            Response.Redirect("../../Pay/721k/bank/send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign);
        }

    }

    /// <summary>
    /// Online payment for the types in the paylisttype hidden field. It inserts an order and
    /// redirects only for types 2 and 3; for any other type the page just renders again.
    /// </summary>
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        //对参数进行合法性检查写这儿
        passports = passport.Text.Trim();
        if (String.IsNullOrEmpty(passports))
        {
            Response.Write("<script>alert('账号必须填写！')</script>");
            return;
        }
        string surepassport = sureport.Text.Trim();
        if (passports != surepassport)
        {
            Response.Write("<script>alert('玩家账号和确认账号不一致！')</script>");
            return;
        }
        string qqs = qq.Text.Trim();
        if (!string.IsNullOrEmpty(qqs))
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(qqs, @"^\d+?$"))
            {
                Response.Write("<script>alert('请正确填写QQ号码！')</script>");
                return;
            }
        }
        int enteredMoney = 0;
        if (!int.TryParse(tczmoney.Text.Trim(), out enteredMoney) || enteredMoney == 0)
        {
            Response.Write("<script>alert('请正确填写充值金额！')</script>");
            return;
        }

        int paylisttypei = 0;
        // The hidden field must hold a nonzero integer pay type.
        if (!int.TryParse(paylisttype.Value.Trim(), out paylisttypei) || paylisttypei == 0)
        {
            Response.Write("<script>alert('支付类型错误！')</script>");
            return;
        }
        
        Md5Pay mp = new Md5Pay();
        //，公司账户的Key信息只读，用接收到的支付类型id读取本账号的Key
        money = decimal.Parse(tczmoney.Text.Trim());
        if (paylisttypei == 3)
        {
            PayListModel pm = new PayListModel();
            pm.id = 3;
            DataSet paykeydata = PayListDLL.GetCardKEY(pm);
            // Type 3 builds its number from the card key's customerID plus two values from Md5Pay.
            // Other types use Order.GetCardBillno.
            billNo = paykeydata.Tables["ds"].Rows[0]["customerID"].ToString().Trim() + mp.Date + mp.UnixStamp();
        }
        else
        {
            billNo = Order.GetCardBillno();
        }
        string templateid_w = "";
        // Stays null when the game has no nonzero template id.
        SystemModel.Template.TemplateModel tm_w = null;

        GameInfoModel gm = new GameInfoModel();
        gm.id = gid;
        DataSet getgds = GameInfoDLL.GetGames(gm);
        if (getgds.Tables[0].Rows.Count > 0)
        {
            gamename = getgds.Tables[0].Rows[0]["gameName"].ToString();
            templateid_w = getgds.Tables[0].Rows[0]["TempletID"].ToString();
            int tempid_w = 0;
            if (int.TryParse(templateid_w, out tempid_w) && tempid_w != 0)
            {
                tm_w = SystemBLL.Template.TemplateBLL.Temp_GetModel(tempid_w);
            }
        }
        // The sign is made the same way as in ImageButton1_Click, from billNo and money.
        string orderSign = Encrypt.MD5Encrypt(billNo + money).ToLower().Substring(5, 10);
        if (paylisttypei == 3)
        {
            // Type 3 uses the template's cft bonus string. The redirect adds type=cft only when
            // interface 3's pType is "ykpay".
            int orderId = AddOrder(tm_w.cft, 3, tm_w);
            PayListModel pm = new PayListModel();
            pm.id = 3;
            DataSet paykeydata = PayListDLL.GetInterfaceInfo(pm);
            if (paykeydata.Tables["ds"].Rows[0]["pType"].ToString().Trim() == "ykpay")
            {
                Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=cft");
            }
            else
            {
                Response.Redirect("../../Pay/721k/md5_pay.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign);
            }

        }
        else if (paylisttypei == 2)
        {
            // Type 2 uses the template's zfb bonus string and interface 2's pType to choose
            // whether to add type=zfb.
            int orderId = AddOrder(tm_w.zfb, 2, tm_w);
            PayListModel pm = new PayListModel();
            pm.id = 2;
            DataSet paykeydata = PayListDLL.GetInterfaceInfo(pm);
            if (paykeydata.Tables["ds"].Rows[0]["pType"].ToString().Trim() == "ykpay")
            {
                Response.Redirect("../../Pay/721k/send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign + "&type=zfb");
            }
            else
            {
                Response.Redirect("../../Pay/721k/send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + orderSign);
            }
        }

    }


    //卡提交
    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        // Keeps each card's order number by its position, so the send loop below reuses the number
        // the order loop created for the same card.
        System.Collections.Generic.Dictionary<int, string> cardBillNos = new System.Collections.Generic.Dictionary<int, string>(); //每张卡的订单号

        //对参数进行合法性检查写这儿
        passports = passport.Text.Trim();
        if (String.IsNullOrEmpty(passports))
        {
            Response.Write("<script>alert('账号必须填写！')</script>");
            return;
        }
        string surepassport = sureport.Text.Trim();
        if (passports != surepassport)
        {
            Response.Write("<script>alert('玩家账号和确认账号不一致！')</script>");
            return;
        }
        string qqs = qq.Text.Trim();
        if (!string.IsNullOrEmpty(qqs))
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(qqs, @"^\d+?$"))
            {
                Response.Write("<script>alert('请正确填写QQ号码！')</script>");
                return;
            }
        }
        int cardCount = 0;
        // The selected card count must be a nonzero integer. Past this check it is not compared
        // with the number of cards sent.
        if (!int.TryParse(dpdcardnum.SelectedValue.Trim(), out cardCount) || cardCount == 0)
        {
            Response.Write("<script>alert('请正确选择充值张数！')</script>");
            return;
        }

        int paylisttypei = 0;
        if (!int.TryParse(paylisttype.Value.Trim(), out paylisttypei) || paylisttypei == 0)
        {
            Response.Write("<script>alert('支付类型错误！')</script>");
            return;
        }

        // When several form fields share a name, the request returns their values joined by
        // commas. These three strings are split on ',' below.
        string cardnumbers = Request["cardnumber"];
        string cardpass = Request["txtcardpass"];
        string cardmoney = Request["mlist"];
        if (String.IsNullOrEmpty(cardnumbers))
        {
            Response.Write("<script>alert('请填写卡号！')</script>");
            return;
        }
        if (String.IsNullOrEmpty(cardpass))
        {
            Response.Write("<script>alert('请填写卡密！')</script>");
            return;
        }
        if (String.IsNullOrEmpty(cardmoney))
        {
            Response.Write("<script>alert('请填写金额！')</script>");
            return;
        }
        // The number of card numbers, passwords and amounts must match; for example, "A,B" with
        // one password is rejected.
        if (cardnumbers.Split(',').Length != cardpass.Split(',').Length || cardnumbers.Split(',').Length != cardmoney.Split(',').Length)
        {
            Response.Write("<script>alert('卡号、卡密与金额的张数不一致！')</script>");
            return;
        }

        string paylisttype1 = paylisttype.Value.Trim();
        int paylisttypeint = 0;
        // Parses the same hidden field again, so this equals paylisttypei.
        int.TryParse(paylisttype1, out paylisttypeint);

        string templateid = "";
        SystemModel.Template.TemplateModel tm = null;

        GameInfoModel gm = new GameInfoModel();
        gm.id = gid;
        DataSet getgds = GameInfoDLL.GetGames(gm);
        if (getgds.Tables[0].Rows.Count > 0)
        {
            gamename = getgds.Tables[0].Rows[0]["gameName"].ToString();
            templateid = getgds.Tables[0].Rows[0]["TempletID"].ToString();
            int tempid = 0;
            if (int.TryParse(templateid, out tempid) && tempid != 0)
            {
                tm = SystemBLL.Template.TemplateBLL.Temp_GetModel(tempid);
            }
            else
            {
                Response.Write("<script>alert('请选择游戏分区！');history.go(-1);</script>");
                Response.End();
            }
        }
        else
        {
            Response.Write("<script>alert('请选择游戏分区！');history.go(-1);</script>");
            Response.End();
        }
        // A comma after the first character means several cards. Each card with all three values
        // filled gets a new number. It is put in billNo first because AddOrder_card reads that
        // field. Cards with a missing value are skipped and have no entry in cardBillNos.
        if (cardnumbers.IndexOf(',') > 0)
        {
            string[] cardNos = cardnumbers.Split(',');
            string[] cardPasses = cardpass.Split(',');
            string[] cardMoneys = cardmoney.Split(',');

            for (int i = 0; i < cardNos.Length; i++)
            {
                if (!String.IsNullOrEmpty(cardNos[i]) && !String.IsNullOrEmpty(cardPasses[i]) && !String.IsNullOrEmpty(cardMoneys[i]))
                {
                    billNo = cardBillNos[i] = Order.GetCardBillno();
                    // The bonus string comes from Order.getPaylistType_card, and the type label is
                    // the pay type's pname.
                    AddOrder_card(Order.getPaylistType_card(paylisttypeint, tm), paylisttypeint, decimal.Parse(cardMoneys[i]), PayListDLL.GetModel(paylisttypeint).pname, cardNos[i], cardPasses[i], tm);
                }
            }
        }
        else
        {
            // Without a comma, the whole strings are treated as one card.
            billNo = Order.GetCardBillno();
            AddOrder_card(Order.getPaylistType_card(paylisttypeint, tm), paylisttypeint, decimal.Parse(cardmoney), PayListDLL.GetModel(paylisttypeint).pname, cardnumbers, cardpass, tm);
        }

        PayListModel pm5 = new PayListModel();
        pm5.id = paylisttypei;
        DataSet paykeydata1 = PayListDLL.GetInterfaceInfo(pm5);
        // The pType of the interface row for this pay type decides how the cards are sent.
        switch (paykeydata1.Tables["ds"].Rows[0]["pType"].ToString().Trim())
        {
            case "ralvaTec":
                if (cardnumbers.IndexOf(',') > 0)
                {
                    string[] cardNos = cardnumbers.Split(',');
                    string[] cardPasses = cardpass.Split(',');
                    string[] cardMoneys = cardmoney.Split(',');
                    // Counts every split entry, empty ones included; a value above 1 gives each
                    // form its own iframe.
                    sendcardnumber = cardNos.Length;
                    for (int i = 0; i < cardNos.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(cardNos[i]) && !String.IsNullOrEmpty(cardPasses[i]) && !String.IsNullOrEmpty(cardMoneys[i]))
                        {
                            // Puts this card's order number back in billNo before sending; without
                            // a stored key the current value is kept.
                            billNo = cardBillNos.ContainsKey(i) ? cardBillNos[i] : billNo;
                            SendRalvatecCard(decimal.Parse(cardMoneys[i]), cardNos[i], cardPasses[i]);
                        }
                    }
                }
                else
                {
                    SendRalvatecCard(decimal.Parse(cardmoney), cardnumbers, cardpass);
                }
                break;
            case "cardla":
                if (cardnumbers.IndexOf(',') > 0)
                {
                    string[] cardNos = cardnumbers.Split(',');
                    string[] cardPasses = cardpass.Split(',');
                    string[] cardMoneys = cardmoney.Split(',');
                    // klsends redirects once it has as many replies as this count. For example,
                    // with three filled cards the redirect comes after the third reply.
                    sendcardnumber = cardNos.Length;
                    for (int i = 0; i < cardNos.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(cardNos[i]) && !String.IsNullOrEmpty(cardPasses[i]) && !String.IsNullOrEmpty(cardMoneys[i]))
                        {
                            billNo = cardBillNos.ContainsKey(i) ? cardBillNos[i] : billNo;
                            SendKlPay(decimal.Parse(cardMoneys[i]), cardNos[i], cardPasses[i], paylisttypei);
                        }
                    }
                }
                else
                {
                    // A single card sets the count to 1, so its first reply triggers the redirect.
                    sendcardnumber = 1;
                    SendKlPay(decimal.Parse(cardmoney), cardnumbers, cardpass, paylisttypei);
                }
                break;
            default:
                // Any other pType writes a message and ends the request after the orders have been
                // inserted.
                Response.Write("未设置或者设置错误，请联系平台管理员设置");
                Response.End();
                break;
        }

    }

    /// <summary>
    /// 单面值卡提交单条
    /// </summary>
    private void SendKlPay(decimal smoney, string sCardNo, string sCardPass, int paylistid)
    {
        PayModel payInfo = new PayModel();
        payInfo.payType = paylistid;
        PayListModel pm = new PayListModel();
        pm.id = payInfo.payType;
        // Loads the card key row for this pay type: customerID, sKey and network code.
        DataSet paykeydata = PayListDLL.GetCardKEY(pm);
        customerID = paykeydata.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        billMoney = smoney.ToString();
        key = paykeydata.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        // Order.Get_CardLa_PayType maps the network code to a card type code, and GetCardFaceNo
        // looks up the face value code for that type and amount.
        cardType = Order.Get_CardLa_PayType(paykeydata.Tables["ds"].Rows[0]["network"].ToString().Trim());
        string faceno = SystemBLL.Pay.PayInfoBLL.GetCardFaceNo("cardla", smoney, cardType);
        cardNum = sCardNo;
        cardPass = sCardPass;
        returnUrl = (Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority) + "/Pay/cardla/Receive.aspx";
        remark = "samplemark";
        mark = "samplemark";
        // Fields are joined in this fixed order, the key goes last, and the MD5 is uppercased.
        // Every value must be set before this line because the sign is built from the fields.
        string signstr = "customerid=" + customerID + "&ordernumber=" + billNo + "&cardno=" + cardType + "&cardnum=" + cardNum + "&cardpass=" + cardPass + "&ordermoney=" + billMoney + "&key=" + key;
        sign = Encrypt.MD5Encrypt(signstr).ToUpper();
        // klsends sends smoney itself as ordermoney, which matches billMoney inside the sign.
        klsends(smoney, sCardNo, sCardPass, faceno);
        
    }
    /// <param name="smoney">游戏币面值</param>
    /// <param name="scardnumber">卡号</param>
    /// <param name="scardpass">卡密</param>
    /// <param name="faceno">63支付种米值</param>
    private void klsends(decimal smoney, string scardnumber, string scardpass, string faceno)
    {
        try
        {
            postAddress = "http://Gate.cardla.net/service/gateway.aspx";
            // 构造返回参数
            WebClient webClient = new WebClient();
            // Form values for a server-side POST; the sign sent is the one SendKlPay built from
            // the same fields.
            NameValueCollection nameValueCol = new NameValueCollection();
            // 在后台提交的时候向Url传值，Add加值
            nameValueCol.Add("customerid", customerID);
            nameValueCol.Add("orderNumber", billNo);
            nameValueCol.Add("ordermoney", smoney.ToString());
            nameValueCol.Add("cardno", cardType);//卡类型   
            nameValueCol.Add("faceno", faceno);////63规范(卡类型) 累加面值   
            nameValueCol.Add("cardNum", scardnumber);
            nameValueCol.Add("cardPass", scardpass);
            nameValueCol.Add("noticeUrl", returnUrl);

            nameValueCol.Add("reMarks", remark);
            nameValueCol.Add("Mark", mark);
            nameValueCol.Add("sign", sign);

            // UploadValues sends the fields form-encoded and waits for the reply body.
            Byte[] resultByte = webClient.UploadValues(postAddress, "POST", nameValueCol);
            // Encoding.Default is the system ANSI code page.
            string result = System.Text.Encoding.Default.GetString(resultByte);
            //成功返回    OK$1234567890123    //提交的商户订单+商户 A 订单编号+中间用$做隔开符
            //失败返回错误信息及编号举例（龟博通卡说明：0001 为支付请求参数格式错误，0002 为签名验证错误，0003 为卡密验证失败，0004 为此卡已支付，0005 为此卡已被占用(禁止一卡多充提交)，0006 为提交充值面额错误(库存不足)）
            //正确返回OK$码，其他返回错误信息

            SystemModel.Pay.PayStateInfoModel payState = new SystemModel.Pay.PayStateInfoModel();
            // Only the first '$' part is checked. "OK$123" gives state "1", while a reply such as
            // "0003" becomes both the state and the error message.
            if (result.Split('$')[0] == "OK")
            {
                payState.state = "1";
            }
            else
            {
                payState.state = result;

                payState.errmsg = result;
            }
            payState.gameName = gamename;
            payState.gameUserName = passports;
            payState.price = smoney;
            payState.cardNum = scardnumber;
            payState.cardPass = scardpass;
            // Every reply overwrites PayState, so after several cards it holds the last one.
            Session["PayState"] = payState;

            // For two cards, OrderNoResult becomes "b1|b2|". A successful card has no errmsg, so
            // its error entry is empty.
            cardnumbersresult = cardnumbersresult + 1;
            OrderNoResult = OrderNoResult + billNo + "|";
            suborderstate = suborderstate + payState.state + "|";
            errmessage = errmessage + payState.errmsg + "|";
            sendcardnumberstr = sendcardnumberstr + scardnumber + "|";
            Session["OrderNoResult"] = OrderNoResult;
            Session["suborderstate"] = suborderstate;
            Session["errmessage"] = errmessage;
            Session["sendcardnumberstr"] = sendcardnumberstr;

            // The redirect only happens once the reply count reaches sendcardnumber.
            if (sendcardnumber == cardnumbersresult)
            {
                Response.Redirect("Result.aspx");
            }
        }
        catch (Exception e)
        {
            // A failed request only writes a message, so the reply count is not advanced for that
            // card.
            Response.Write("提交失败，请联系接口商！" + e.Message);

        }
    }

    private void SendRalvatecCard(decimal smoney, string scardnumber, string scardpass)
    {
        string frpId = "";
        // Interface row 2 supplies the pz_userId value.
        InterfaceModel im = new InterfaceModel();
        im.id = 2;
        DataSet interfaceData = InterfaceBLL.GetList(im);
        PayModel payInfo = new PayModel();
        // int.Parse throws if the hidden field is not an integer; each listed pay type maps to a
        // fixed channel code.
        payInfo.payType = int.Parse(paylisttype.Value.Trim());
        switch (payInfo.payType)
        {
            case 2:
                {
                    frpId = "SOHU";
                    break;
                }
            case 3:
                {
                    frpId = "JIUYOU";
                    break;
                }
            case 4:
                {
                    frpId = "SZX";
                    break;
                }
            case 5:
                {
                    frpId = "WANMEI";
                    break;
                }
            case 9:
                {
                    frpId = "SNDACARD";
                    break;
                }
            case 10:
                {
                    frpId = "JUNNET";
                    break;
                }
            case 11:
                {
                    frpId = "NETEASE";
                    break;
                }
            case 12:
                {
                    frpId = "QQCARD";
                    break;
                }
            case 13:
                {
                    frpId = "ZHENGTU";
                    break;
                }
            case 14:
                {
                    frpId = "UNICOM";
                    break;
                }
            case 18:
                {
                    frpId = "YPCARD";
                    break;
                }
            case 19:
                {
                    frpId = "LIANHUAOKCARD";
                    break;
                }
            case 20:
                {
                    frpId = "TELECOM";
                    break;
                }
            case 24:
                {
                    frpId = "ZONGYOU";
                    break;
                }
            case 25:
                {
                    frpId = "TIANXIA";
                    break;
                }
            case 26:
                {
                    frpId = "TIANHONG";
                    break;
                }
            default:
                {
                    // Pay types that are not listed get the default code.
                    frpId = "XXXX";
                    break;
                }
        }
        //返回URL
        returnUrl = (Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority) + "/Pay/RalvaTec/card/Callback.aspx";
        //多张卡各自提交到自己的框架
        if (sendcardnumber > 1)
        {
            // With several cards, each form posts into its own iframe named after its billNo, so
            // one submission does not replace the page that holds the others.
            Response.Write("<iframe name='card" + billNo + "' width='100%'></iframe>");
        }
        Response.Write("<form name='yeepaysubmit" + billNo + "' method='post'" + (sendcardnumber > 1 ? " target='card" + billNo + "'" : "") + " action='../../pay/RalvaTec/card/AnnulCard.aspx'>");
        //订单号
        Response.Write("<input type='hidden' name='p2_Order' value=" + billNo + ">");
        //支付金额
        Response.Write("<input type='hidden' name='p3_Amt' value=" + smoney + ">");
        // Amount verification is turned off, and p3_Amt and pa7_cardAmt both carry the same card
        // value.
        Response.Write("<input type='hidden' name='p4_verifyAmt' value='false'>");
        //商品名称
        Response.Write("<input type='hidden' name='p5_Pid' value='GamePay'>");
        //商品种类
        Response.Write("<input type='hidden' name='p6_Pcat' value='GamePay'>");
        //商品描述
        Response.Write("<input type='hidden' name='p7_Pdesc' value='GamePay'>");
        //返回URL
        Response.Write("<input type='hidden' name='p8_Url' value=" + returnUrl + ">");
        //描述
        Response.Write("<input type='hidden' name='pa_MP' value='GamePay'>");
        //支付卡面额
        Response.Write("<input type='hidden' name='pa7_cardAmt' value=" + smoney + ">");
        //卡序列号
        Response.Write("<input type='hidden' name='pa8_cardNo' value=\"" + HttpUtility.HtmlAttributeEncode(scardnumber) + "\">");
        //卡密
        Response.Write("<input type='hidden' name='pa9_cardPwd' value=\"" + HttpUtility.HtmlAttributeEncode(scardpass) + "\">");
        //支付通道编码
        Response.Write("<input type='hidden' name='pd_FrpId' value=" + frpId + ">");
        //是否需要响应
        Response.Write("<input type='hidden' name='pr_NeedResponse' value='0'>");
        //值为”Y”或 “N”，目前第三方支付平台的支付流程已全面改版，所以该参数无论设置为” Y”或者 “N”都只返回前台连接。请商户将页面跳转到支付平台返回的 URL 上。
        //userId
        Response.Write("<input type='hidden' name='pz_userId' value=" + interfaceData.Tables["ds"].Rows[0]["customerID"].ToString().Trim() + ">");
        //用户在支付平台的可注册时间
        Response.Write("<input type='hidden' name='pz1_userRegTime' value=" + System.DateTime.Now.ToString() + ">");
        // The form is written straight into the response body ahead of the page markup.
        Response.Write("</form>");
        Response.Write("<script>");
        // Each form is found by the name that includes its billNo, so several forms on one page do
        // not clash.
        Response.Write("document.yeepaysubmit" + billNo + ".submit()");
        Response.Write("</script>");
    }  
}
