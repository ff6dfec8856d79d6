/*
 * Takes a game recharge paid with one or more prepaid cards. Page_Load checks the request, copies
 * several fields to session and finds the game and its template. It then inserts one pending order
 * per complete card through AddOrder_card, giving each card a fresh bill number kept in
 * cardBillNos. The pType of the chosen pay channel picks a sender, and each card is handed to it
 * with billNo set back to that card's number: one posts to a gateway, one writes a self-submitting
 * form to the browser, one calls a gateway by GET. The two server-side senders add each reply to
 * pipe-separated strings in session and redirect to a result page once cardnumbersresult reaches
 * sendcardnumber.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using System.Data;

namespace SystemWeb.Pay.payment.template_1
{
    /// <summary>
    /// comCard 的摘要说明
    /// </summary>
    public class comCard : System.Web.UI.Page
    {
        /// <summary>
        /// Game name from the game lookup in Page_Load; copied into each payment state and, by the
        /// form sender, into session.
        /// </summary>
        public string gamename = "";
        public   SystemModel.Template.TemplateModel tmodel = null;

        public string indexpay = "";
           protected int gid = 0;
        protected decimal money = 0;
        protected string passports = "";
        public string encryptgid = "";
        public int swith = 0;
        protected decimal actmoney = 0;
        /// <summary>
        /// Bill number of the card in progress. Page_Load sets it before each AddOrder_card call
        /// and again before each send, and the senders read it for the order number, the sign, the
        /// form and iframe names and the result list.
        /// </summary>
        private string billNo = "";
        protected string siteName = "";
        protected string siteUrl = "";
        protected string isBank = "";
        protected string Currency = "元宝";

        /// <summary>
        /// Gateway request parts set by SendKlPay or Sendsywyqs and read by the request code they
        /// run or call; they hold only the current card's values and are overwritten for each card.
        /// </summary>
        private string customerID = "";
        private string key = "";
        private string billMoney = "";
        private string cardType = "";
        private string cardMoney = "";
        private string cardNum = "";
        private string cardPass = "";
        private string returnUrl = "";
        private string remark = "";
        private string mark = "";

        /// <summary>
        /// Uppercase MD5 of the sign string built in SendKlPay, posted as the sign field by
        /// klsends.
        /// </summary>
        private string sign = "";

        private string postAddress = "";

               /// <summary>
               /// Number of card results the server-side senders wait for before redirecting; the
               /// cardla and 15173 branches set it to the split count for several cards and to 1
               /// for a single card.
               /// </summary>
               protected int sendcardnumber = 0;//发送的充值卡数量
               /// <summary>
               /// Raised once per gateway reply handled; the redirect happens when it equals
               /// sendcardnumber. The page instance lives for one request, so the count only covers
               /// the cards sent in this Page_Load.
               /// </summary>
               protected int cardnumbersresult = 0;//充值卡处理的数量

               /// <summary>
               /// Each of these four strings grows by one value plus "|" per handled card, so cards
               /// with bill numbers B1 and B2 leave OrderNoResult as "B1|B2|"; entries at the same
               /// position across the four strings belong to the same card.
               /// </summary>
               protected string OrderNoResult = "";//订单号
               protected string suborderstate = "";//处理结果
               protected string errmessage = "";//处理错误信息
               protected string sendcardnumberstr = "";//充值卡卡号

        protected void Page_Load(object sender, EventArgs e)
        {



             
            // int.Parse throws when gmsvrid is absent or not a number, so that case ends in an
            // exception rather than an alert.
            gid = int.Parse(Request["gmsvrid"]);
            passports = Request["gmname"];
            // These session values are stored before any validation, so they are set even when a
            // check below rejects the request.
            Session["gmname"] = passports;
            Session["gmsvrname"] = Request["gmsvrname"];
            Session["gmpway"] = Request["gmpway"];
            Session["serRate"] = Request["serRate"];
            Session["money"] = Request["money"];//读取总价

            // Each failed check writes an alert and returns before any order is created.
            if (string.IsNullOrEmpty(passports))
            {
                Response.Write("<script>alert('账号必须填写！')</script>");
                return;
            }
            string qqNum = Request["qqnum"];
            if (!string.IsNullOrEmpty(qqNum))
            {
                // The pattern accepts one or more digits and nothing else; the lazy +? matches the
                // same strings as + here because both ends are anchored.
                if (!System.Text.RegularExpressions.Regex.IsMatch(qqNum, @"^\d+?$"))
                {
                    Response.Write("<script>alert('请正确填写QQ号码！')</script>");
                    return;
                }
            }
            int paycode = 0;
            // A channel id that is missing, non-numeric or 0 is rejected; the parsed value is
            // passed on as paycode to the senders.
            if (!int.TryParse(Request["channelid"], out paycode) || paycode == 0)
            {
                Response.Write("<script>alert('支付类型错误！')</script>");
                return;
            }

                    string sCardNo = Request["cardno"];
                    string sCardPss = Request["cardpwd"];
                    string txtMoney = Request["money"];
                    if (string.IsNullOrEmpty(sCardNo))
                    {
                        Response.Write("<script>alert('请填写卡号！')</script>");
                        return;
                    }
                    if (string.IsNullOrEmpty(sCardPss))
                    {
                        Response.Write("<script>alert('请填写卡密！')</script>");
                        return;
                    }
                    if (string.IsNullOrEmpty(txtMoney))
                    {
                        Response.Write("<script>alert('请填写金额！')</script>");
                        return;
                    }
                    // Card numbers, passwords and amounts are comma-separated lists that must
                    // split into the same number of pieces: "1,2" with "a,b" and "10,20" passes,
                    // while a trailing comma counts as one more, empty piece, which the later
                    // loops skip.
                    if (sCardNo.Split(',').Length != sCardPss.Split(',').Length || sCardNo.Split(',').Length != txtMoney.Split(',').Length)
                    {
                        Response.Write("<script>alert('卡号、卡密与金额的张数不一致！')</script>");
                        return;
                    }



            #region 根据不同支付选择不同模块
            
            // The same channelid parsed again; after the check above it always equals paycode.
            string pids = Request["channelid"];
            int  pid = 0;
            int.TryParse(pids, out pid);
            string templateIdText="";
 

            SystemModel.Template.TemplateModel model = null;

            SystemModel.Game.GameInfoModel game = new SystemModel.Game.GameInfoModel();
            game.id = gid;


            // The game row supplies the name and template id. No row, or a template id that is 0
            // or not a number, alerts and ends the response through Response.End, so no order is
            // written.
            DataSet gamesDS = SystemBLL.Game.GameInfoDLL.GetGames(game);
            if (gamesDS.Tables[0].Rows.Count > 0)
            {
                gamename = gamesDS.Tables[0].Rows[0]["gameName"].ToString();
                templateIdText =gamesDS.Tables[0].Rows[0]["TempletID"].ToString();

                int templateId = 0;

                if (int.TryParse(templateIdText, out templateId) && templateId != 0)
                {
                    model = SystemBLL.Template.TemplateBLL.Temp_GetModel(templateId);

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
 


            #endregion
 


            // cardBillNos is index-aligned with the card arrays, so the send loops can give each
            // card the bill number its order was stored under.
            string[] cardNos = sCardNo.Split(','), cardPss = sCardPss.Split(','), cardMoneys = txtMoney.Split(',');
            string[] cardBillNos = new string[cardNos.Length]; //每张卡的订单号
            for (int i = 0; i < cardNos.Length; i++)
            {
                // A piece with an empty number, password or amount is skipped: no order is
                // inserted and its slot in cardBillNos stays null.
                if ((!string.IsNullOrEmpty(cardNos[i])) && (!string.IsNullOrEmpty(cardPss[i])) && (!string.IsNullOrEmpty(cardMoneys[i])))
                {
                    // billNo must be set before AddOrder_card runs, because that method reads the
                    // field as the order number.
                    billNo = cardBillNos[i] = Order.GetCardBillno();
                    // The result of Order.getPaylistType_card becomes zfpay, the bonus input of
                    // AddOrder_card, and the pay list's pname is stored as the order type;
                    // decimal.Parse throws on a non-numeric amount.
                    AddOrder_card(Order.getPaylistType_card(pid,model), pid, decimal.Parse(cardMoneys[i]),
                        SystemBLL.Game.PayListDLL.GetModel(pid).pname, cardNos[i], cardPss[i],model);
                }
            }

            //这里处理金额与卡号，得到卡的类型
            SystemModel.Game.PayListModel paylistmodel = new SystemModel.Game.PayListModel();
            paylistmodel.id = paycode;

            // First row of the channel's interface info; its trimmed pType picks the sender below,
            // and a value that matches no case reaches the message after the switch.
            DataSet ds = SystemBLL.Game.PayListDLL.GetInterfaceInfo(paylistmodel);
            string[] splitSCardNo, splitSCardPss, splitTxtMoney;
            switch (ds.Tables["ds"].Rows[0]["pType"].ToString().Trim())
            {
                case "ralvaTec":
                    // The several-card path runs only when a comma occurs after the first
                    // character; "111,222" gives IndexOf 3. A string that starts with a comma goes
                    // to the single-card path as one whole value.
                    if (sCardNo.IndexOf(',') > 0)
                    {
                        splitSCardNo = sCardNo.Split(',');
                        splitSCardPss = sCardPss.Split(',');
                        splitTxtMoney = txtMoney.Split(',');
                        sendcardnumber = splitSCardNo.Length;
                        // sendcardnumber is above 1 on this path, so each card writes its own
                        // iframe and form.
                        for (int i = 0; i < splitSCardNo.Length; i++)
                        {
                            if ((!string.IsNullOrEmpty(splitSCardNo[i])) && (!string.IsNullOrEmpty(splitSCardPss[i])) && (!string.IsNullOrEmpty(splitTxtMoney[i])))
                            {
                                // Restores this card's bill number, so the gateway request carries
                                // the same number as the order inserted for it.
                                billNo = cardBillNos[i];
                                SendRalvatecCard(decimal.Parse(splitTxtMoney[i]), splitSCardNo[i], splitSCardPss[i], paycode);
                            }
                        }

                        return;
                    }
                    else {
                        // sendcardnumber stays 0 here, so SendRalvatecCard writes no iframe and
                        // the form submits in this window; billNo still holds the number set in
                        // the order loop.
                        SendRalvatecCard(decimal.Parse(txtMoney), sCardNo, sCardPss, paycode);
                    }
                    return;

                case "cardla"://卡拉
                    if (sCardNo.IndexOf(',') > 0)
                    {
                        splitSCardNo = sCardNo.Split(',');
                        splitSCardPss = sCardPss.Split(',');
                        splitTxtMoney = txtMoney.Split(',');

                        sendcardnumber = splitSCardNo.Length;

                        for (int i = 0; i < splitSCardNo.Length; i++)
                        {
                            if ((!string.IsNullOrEmpty(splitSCardNo[i])) && (!string.IsNullOrEmpty(splitSCardPss[i])) && (!string.IsNullOrEmpty(splitTxtMoney[i])))
                            {
                                // Same restoration of the card's own bill number before posting
                                // it.
                                billNo = cardBillNos[i];
                                SendKlPay(decimal.Parse(splitTxtMoney[i]), splitSCardNo[i], splitSCardPss[i], paycode);
                            }
                        }
                        return;
                    }
                    // With one card the expected count is 1, so the first reply handled in klsends
                    // triggers the redirect.
                    sendcardnumber = 1;
                    SendKlPay(decimal.Parse(txtMoney), sCardNo, sCardPss, paycode);
                    return;

                case "15173"://神机王
                    if (sCardNo.IndexOf(',') > 0)
                    {
                        splitSCardNo = sCardNo.Split(',');
                        splitSCardPss = sCardPss.Split(',');
                        splitTxtMoney = txtMoney.Split(',');

                        sendcardnumber = splitSCardNo.Length;

                        for (int i = 0; i < splitSCardNo.Length; i++)
                        {
                            if ((!string.IsNullOrEmpty(splitSCardNo[i])) && (!string.IsNullOrEmpty(splitSCardPss[i])) && (!string.IsNullOrEmpty(splitTxtMoney[i])))
                            {
                                billNo = cardBillNos[i];
                                Sendsywyqs(decimal.Parse(splitTxtMoney[i]), splitSCardNo[i], splitSCardPss[i], paycode);
                            }
                        }
                        return;
                    }
                    // As in the branch above, one card makes the first handled reply trigger the
                    // redirect in Sendsywyqs.
                    sendcardnumber = 1;
                    Sendsywyqs(decimal.Parse(txtMoney), sCardNo, sCardPss, paycode);
                    return;
 
                default:
                    break;
            }



            // Reached only when pType matches none of the three cases.
            Response.Write("未设置或者设置错误，请联系平台管理员设置");
            Response.End();
        }
        #region 神州行
        /// <summary>
        /// 添加订单--充值卡类型
        /// </summary>
        /// <returns></returns>
        private int AddOrder_card(string zfpay, int paylisttype, decimal selmoney, string payTypeName, string cardNo, string cardPassword,SystemModel.Template.TemplateModel templatemodel)
        {
            // Builds and inserts one pending order for a single card and returns what
            // OrderBLL.InsertData returns. selmoney is that card's amount, and any exception is
            // thrown on to Page_Load.
            try
            {
                SystemModel.Sys.PayModel paymodel = new SystemModel.Sys.PayModel();
                paymodel.payType = paylisttype;
                paymodel.gameID = gid;

                DataSet dataset = SystemBLL.Sys.PayBLL.GetPayGameInfo(paymodel);




                // Recharge ratio from the game's template, used by the bonus calculation below.
                int rechargeProportion = templatemodel.RechargeProportion;//充值比例//比如1人民币等于多少点卡//这是公式计算出来的结果//
                decimal givemoney = 0;

                #region 计算附加金额

                try
                {
                    // An empty zfpay becomes "0", so the percentage branch yields no bonus instead
                    // of a parse error.
                    if (string.IsNullOrEmpty(zfpay))
                    {
                        zfpay = "0";
                    }
                    if (templatemodel.PresentationType == 1)//百分比    例如充了100但是百分之5则多送5元宝
                    {

                        // Percentage branch: ratio times zfpay / 100, so ratio 10 with zfpay "5"
                        // gives 10 × 0.05 = 0.5.
                        givemoney = decimal.Parse(rechargeProportion.ToString()) * (decimal.Parse(zfpay) / 100);
                    }
                    else if (templatemodel.PresentationType == 0)//固定金额   充值满100送50固定金额
                    {

                        // Fixed-amount branch: hands zfpay, the ratio and the money field to
                        // Order.getgudingmoney.
                        givemoney =Order.getgudingmoney(zfpay, rechargeProportion, money);
                    }
                    else
                    {
                        givemoney = 0;
                    }
                }
                catch
                {


                    // Any failure in the bonus calculation, such as a non-numeric zfpay, sets the
                    // bonus to 0 and the order is still written.
                    givemoney = 0;
                }
                #endregion
                decimal allmoney = (decimal.Parse(rechargeProportion.ToString()) * money);



                if (givemoney != 0)
                {
                    allmoney = givemoney + allmoney;
                }
                paymodel.gameUserName = passports;
                SystemModel.Game.GameInfoModel gameInfo = new SystemModel.Game.GameInfoModel();
                gameInfo.id = paymodel.gameID;
                // User id from the game's row; it keys the per-user share lookup and is stored on
                // the order.
                int userID = Convert.ToInt32(SystemBLL.Game.GameInfoDLL.GetGames(gameInfo).Tables["ds"].Rows[0]["userID"].ToString()); ;
 
                #region  取出费率以及代理商与平台分成比例

                decimal percentage = 0;    //代理商分成比例
                SystemModel.Game.AwardModel award = new SystemModel.Game.AwardModel();
                award.userID = userID;
                award.pid = paymodel.payType;
                DataSet usercard = SystemBLL.Game.PayListDLL.GetUserCard(award);
                try
                {
                    // The share percentage comes first from the user's own setting for this pay
                    // type. If that lookup has no row or a non-numeric value, the catch falls back
                    // to the pay type's default percentage.
                    percentage = decimal.Parse(usercard.Tables["ds"].Rows[0]["percentage"].ToString());//			中文网络卡代理分成比例(%)
                }
                catch {


                    SystemModel.Game.PayListModel pmodel = new SystemModel.Game.PayListModel();
                    pmodel.id = paymodel.payType;
                    percentage = decimal.Parse(SystemBLL.Game.PayListDLL.GetPayTypeInfo(pmodel).Tables["ds"].Rows[0]["percentage"].ToString());//			代理分成比例(%)//老板设置的比例
                }
                #endregion


                decimal agentmoney = 0M;//代理商利润

                decimal usermoney =0M ;//超手续费

                decimal cost =0M ;//成本
                decimal sysPrice =0M ;//成本

                SystemModel.Game.PayListModel paylistmodels = new SystemModel.Game.PayListModel();
                paylistmodels.id = paymodel.payType;
                // Cost percentage of the pay type; a value of 0 leaves the platform price at 0.
                cost = decimal.Parse(SystemBLL.Game.PayListDLL.GetPayTypeInfo(paylistmodels).Tables["ds"].Rows[0]["cost"].ToString()); ;
                if (cost != 0)
                {
                    // Platform price is cost minus share, as a percentage of the card amount: cost
                    // 90, percentage 85, agentmoney 0 and selmoney 100 give (90 − 85 − 0) / 100 ×
                    // 100 = 5.
                    sysPrice =(cost - percentage - agentmoney ) / 100 * selmoney;


                }
                else
                {
                    sysPrice = 0;
                }



                SystemModel.Order.OrderModel orderModel = new SystemModel.Order.OrderModel();
                orderModel.userID = userID;
                orderModel.gameID = paymodel.gameID;
                orderModel.gameUser = paymodel.gameUserName;
                // The order number is the billNo field, which Page_Load sets just before this
                // call.
                orderModel.orderNo = billNo;
                orderModel.state = 0;
                orderModel.agentState = 0;
                orderModel.status = -1;
                orderModel.price = selmoney;
                orderModel.ybCount =0;
                // Text form of the user's share: percentage 85 and selmoney 100 give 85 / 100 ×
                // 100, written as "85.00 (85%)".
                orderModel.description = (percentage / 100 * selmoney) + " (" + percentage + "%)";
                orderModel.userPrice = (percentage / 100 * selmoney);
                orderModel.agentPrice = agentmoney;
                orderModel.sysPrice = sysPrice;
                orderModel.type = payTypeName;
                // Only the card number is stored on the order; sendPass is left empty.
                orderModel.sendCode = cardNo;
                orderModel.createDate =System.DateTime.Now ;
                orderModel.qq = Request["qqnum"];
                orderModel.sendPass = "";


                //游戏客户端增加
                //有元宝记录
                orderModel.clientstate = 0;
                orderModel.totoalprice = 0;
                return SystemBLL.Order.OrderBLL.InsertData(orderModel);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 卡拉卡密
        /// <summary>
        /// Prepares one card for the posting gateway. It loads the pay type's customer id, key and
        /// network, maps the network to a card type code and the amount to a face-value code,
        /// builds the sign, and hands the card to klsends.
        /// </summary>
        private void SendKlPay(decimal smoney, string sCardNo, string sCardPss, int paylistid)
        {

            SystemModel.Sys.PayModel paymodel = new SystemModel.Sys.PayModel();
            paymodel.payType = paylistid;
            SystemModel.Game.PayListModel paymodels = new SystemModel.Game.PayListModel();
            paymodels.id = paymodel.payType;
            DataSet kds = SystemBLL.Game.PayListDLL.GetCardKEY(paymodels);
            customerID = kds.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
            // billMoney is the decimal's own text, so 10 gives "10" and a parsed "10.00" keeps
            // "10.00"; klsends posts smoney.ToString(), the same text, so the signed and posted
            // amounts match.
            billMoney = smoney.ToString();
            key = kds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

            cardType = Order.Get_CardLa_PayType(kds.Tables["ds"].Rows[0]["network"].ToString().Trim());

            // Face-value code looked up from the gateway name, amount and card type; it is posted
            // as faceno but is not part of the sign.
            string txtFaceNo = SystemBLL.Pay.PayInfoBLL.GetCardFaceNo("cardla",smoney, cardType);
            cardNum = sCardNo;
            cardPass = sCardPss;
            returnUrl = SystemBLL.Sys.SysBLL.getSiteURL() + "/Pay/cardla/Receive.aspx";
            remark = "elrira";
            mark = "elrira";

            //生成sign
            string signStr = "customerid=" + customerID + "&ordernumber=" + billNo + "&cardno=" + cardType + "&cardnum=" + cardNum + "&cardpass=" + cardPass + "&ordermoney=" + billMoney + "&key=" + key;
            // The sign is the uppercase MD5 of the fields joined in this fixed order with the key
            // last; the key is hashed but never posted.
            sign = Encrypt.MD5Encrypt(signStr).ToUpper();

            klsends(smoney, sCardNo, sCardPss, txtFaceNo);//处理订单
        }

        /// <summary>
        /// Posts one card to the gateway, records the reply as a payment state, appends it to the
        /// result strings, and redirects once every expected card has been handled.
        /// </summary>
        private void klsends(decimal smoney, string scardnumber, string scardpass, string faceno)
        {


            #region 请求接口处理订单

            try
            {
                postAddress = "http://Gate.cardla.net/service/gateway.aspx";
                WebClient wc = new WebClient();

                NameValueCollection nv = new NameValueCollection();
                nv.Add("customerid", customerID);
                nv.Add("orderNumber", billNo);
                nv.Add("ordermoney", smoney.ToString());
                nv.Add("cardno", cardType);
                nv.Add("faceno", faceno);
                nv.Add("cardNum", scardnumber);
                nv.Add("cardPass", scardpass);
                nv.Add("noticeUrl", returnUrl);
                nv.Add("reMarks", remark);
                nv.Add("Mark", mark);
                nv.Add("sign", sign);
                // UploadValues sends the collection as a form-encoded POST and returns the raw
                // reply body.
                byte[] responseBytes = wc.UploadValues(postAddress, "POST", nv);

                // The reply is decoded with the machine's default code page.
                string resultText = Encoding.Default.GetString(responseBytes);

                SystemModel.Pay.PayStateInfoModel payState = new SystemModel.Pay.PayStateInfoModel();
                // Success means the text before the first '$' is exactly "OK", as in "OK$123"; any
                // other reply is stored whole as both the state and the error message.
                if (resultText.Split('$')[0] == "OK") //成功返回 OK$订单号
                {
                    payState.state = "1";
                }
                else
                {
                    payState.state = resultText;
                    payState.errmsg = resultText;
                }


                payState.gameName = gamename;
                payState.gameUserName = passports;
                payState.price = smoney;

                payState.cardNum = scardnumber;
                payState.cardPass = scardpass;

                // Only the last handled card's state stays in Session["PayState"]; the per-card
                // results are kept in the pipe strings.
                Session["PayState"] = payState;


                  
 
                        cardnumbersresult++;

                        OrderNoResult = OrderNoResult + billNo + "|";
                        suborderstate = suborderstate + payState.state + "|";
                        errmessage = errmessage + payState.errmsg + "|";
                        sendcardnumberstr = sendcardnumberstr + scardnumber + "|";

                        Session["OrderNoResult"] = OrderNoResult;
                        Session["suborderstate"] = suborderstate;
                        Session["errmessage"] = errmessage;
                        Session["sendcardnumberstr"] = sendcardnumberstr;


                        // With two cards the first reply leaves the count at 1 of 2 and the second
                        // brings it to 2, so Result.aspx is loaded only after the last card.
                        if (sendcardnumber == cardnumbersresult)
                        {

                            Response.Redirect("Result.aspx");
                        }

            }
            catch (Exception ex)
            {
                // On failure the message is written to the page, and this card is neither counted
                // nor added to the result strings.
                Response.Write("提交失败，请联系接口商！" + ex.Message);
                return;
            }

            #endregion
        }
        #endregion

        #region 易宝
        /// <summary>
        /// 易宝充值卡支付
        /// </summary>
        private void SendRalvatecCard(decimal smoney, string scardnumber, string scardpass, int paylistid)
        {
            #region 判断支付类型     WANMEI SZX

            // Sends one card through the browser rather than from the server: the pay type id
            // picks a channel code, then a hidden GET form to AnnulCard.aspx is written together
            // with a script that submits it. This path updates no result counters and does no
            // redirect.
            string frpId = "";
            SystemModel.Sys.InterfaceModel inModel = new SystemModel.Sys.InterfaceModel();
            inModel.id = 2;
            // The interface record with id 2 supplies the customerID written below as pz_userId.
            DataSet ds_yee = SystemBLL.Sys.InterfaceBLL.GetList(inModel);


            SystemModel.Sys.PayModel paymodel = new SystemModel.Sys.PayModel();
            paymodel.payType = paylistid;

            // Pay type ids without a case get the code "XXXX".
            switch (paymodel.payType)
            {
                case 14:    // 搜狐
                    frpId = "SOHU";
                    break;
                case 11:    // 久游
                    frpId = "JIUYOU";
                    break;
                case 5:     // 盛大
                    frpId = "SZX";
                    break;
                case 12:    // 完美
                    frpId = "WANMEI";
                    break;
                case 7:     // 征途
                    frpId = "SNDACARD";
                    break;
                case 8:     // 骏网一卡通
                    frpId = "JUNNET";
                    break;
                case 13:    // 网易
                    frpId = "NETEASE";
                    break;
                case 9:     // QQ卡
                    frpId = "QQCARD";
                    break;
                case 10:    // 征途
                    frpId = "ZHENGTU";
                    break;
                case 4:       // 联通
                    frpId = "UNICOM";
                    break;
                case 18:   // 征途2
                    frpId = "YPCARD";
                    break;
                case 129: // 连华OK卡
                    frpId = "LIANHUAOKCARD";
                    break;
                case 15:   // 电信
                    frpId = "TELECOM";
                    break;
                case 19:   // 纵游
                    frpId = "ZONGYOU";
                    break;
                case 20:   // 天下
                    frpId = "TIANXIA";
                    break;
                case 16:   // 天宏
                    frpId = "TIANHONG";
                    break;
                default:
                    frpId = "XXXX";
                    break;
                    #endregion
            }
            #region 调用页面

            // Game name and account name are put in session for the pages reached after the form
            // is submitted.
            Session["gameName"] = gamename;
            Session["gameUserName"] = passports;
            returnUrl = SystemBLL.Sys.SysBLL.getSiteURL() + "/Pay/RalvaTec/card/Callback.aspx";

            //多张卡各自提交到自己的框架
            if (sendcardnumber > 1)
            {
                // With several cards each form targets its own iframe named "card" plus its bill
                // number, so each submission loads in its frame instead of replacing this page.
                Response.Write("<iframe name='card" + billNo + "' width='100%'></iframe>");
            }
            // The form name carries billNo, so each card's script submits its own form.
            Response.Write("<form name='yeepaysubmit" + billNo + "' method='get'" + (sendcardnumber > 1 ? " target='card" + billNo + "'" : "") + " action='../../pay/RalvaTec/card/AnnulCard.aspx'>");
            Response.Write("<input type='hidden' name='p2_Order' value=" + billNo + ">");
            Response.Write("<input type='hidden' name='p3_Amt' value=" + smoney + ">");
            Response.Write("<input type='hidden' name='p4_verifyAmt' value='false'>");
            Response.Write("<input type='hidden' name='p5_Pid' value='GamePay'>");
            Response.Write("<input type='hidden' name='p6_Pcat' value='GamePay'>");
            Response.Write("<input type='hidden' name='p7_Pdesc' value='GamePay'>");
            Response.Write("<input type='hidden' name='p8_Url' value=" + returnUrl + ">");
            Response.Write("<input type='hidden' name='pa_MP' value='GamePay'>");
            Response.Write("<input type='hidden' name='pa7_cardAmt' value=" + smoney + ">");

            // Card number and password go through HtmlAttributeEncode because they sit inside
            // quoted attribute values.
            Response.Write("<input type='hidden' name='pa8_cardNo' value='" + System.Web.HttpUtility.HtmlAttributeEncode(scardnumber) + "'>");
            Response.Write("<input type='hidden' name='pa9_cardPwd' value='" + System.Web.HttpUtility.HtmlAttributeEncode(scardpass) + "'>");

            Response.Write("<input type='hidden' name='pd_FrpId' value=" + frpId + ">");
            Response.Write("<input type='hidden' name='pr_NeedResponse' value='0'>");
            Response.Write("<input type='hidden' name='pz_userId' value=" + ds_yee.Tables["ds"].Rows[0]["customerID"].ToString().Trim() + ">");
            Response.Write("<input type='hidden' name='pz1_userRegTime' value=" + System.DateTime.Now.ToString() + ">");
            Response.Write("</form>");

            Response.Write("<script>");
            // Submits this card's form as soon as the browser runs the script.
            Response.Write("document.yeepaysubmit" + billNo + ".submit()");
            Response.Write("</script>");
            #endregion
        }

        #endregion

        #region 游娱盈钱包卡密

        /// <summary>
        /// Sends one card to the GET gateway. It loads the pay type's customer id and key, signs
        /// the bill fields, calls the gateway URL, and records the reply the same way klsends does,
        /// redirecting with the current bill number once every expected card is handled.
        /// </summary>
        private void Sendsywyqs(decimal smoney, string sCardNo, string sCardPss, int paylistid)
        {
                    try
                    {
                    SystemModel.Sys.PayModel paymodel = new SystemModel.Sys.PayModel();
                    paymodel.payType = paylistid;
                    SystemModel.Game.PayListModel paymodels = new SystemModel.Game.PayListModel();
                    paymodels.id = paymodel.payType;
                    DataSet kds = SystemBLL.Game.PayListDLL.GetCardKEY(paymodels);
                    customerID = kds.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
                    billMoney = smoney.ToString();
                    key = kds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

                    returnUrl = SystemBLL.Sys.SysBLL.getSiteURL() + "/Pay/721k/Callback.aspx";

                    // The sign covers bargainor_id, sp_billno, pay_type, return_url and attach,
                    // then the key; total_fee and the card fields are sent unsigned.
                    string signmd5temp = "bargainor_id=" +customerID +
                            "&sp_billno=" + billNo +
                            "&pay_type=" + YwyqsCardType(paymodel.payType) +
                            "&return_url=" + returnUrl +
                            "&attach=velvoro.cc&key="+key;

                    string signmd5 =Encrypt.MD5Encrypt(signmd5temp).ToUpper();

                    // Card password and number are URL-encoded. pay_type is a letter from
                    // YwyqsCardType, and ka_type1 comes from YwyqsMoneyType for the pay type and
                    // amount text.
                    string serverUrl = "http://api.721k.com/api/Pay_digate.aspx?"+
                        "bargainor_id=" +customerID+
                        "&select_url=" + returnUrl+
                        "&sp_billno=" + billNo +
                        "&pay_type=" + YwyqsCardType(paymodel.payType) +
                        "&return_url=" + returnUrl +
                        "&attach=velvoro.cc&sign="+signmd5+
                        "&total_fee="+billMoney+
                         "&ka_type1="+YwyqsMoneyType(paymodel.payType,billMoney)+
                         "&ka_password1="+System.Web.HttpUtility.UrlEncode(sCardPss)+
                          "&ka_number1="+System.Web.HttpUtility.UrlEncode(sCardNo);

   
                    System.Net.WebRequest request = System.Net.WebRequest.Create(serverUrl);
                    System.Net.WebResponse response = request.GetResponse();
                    System.IO.Stream streamIn = response.GetResponseStream();
                    System.IO.StreamReader reader = new System.IO.StreamReader(streamIn, System.Text.Encoding.Default);
                    // The reply is read with the default code page and trimmed, so "OK" surrounded
                    // by whitespace still counts as success.
                    string resultText = reader.ReadToEnd().Trim();
                    response.Close();

                    //支付返回状态
                    SystemModel.Pay.PayStateInfoModel payState = new SystemModel.Pay.PayStateInfoModel();
                    // Unlike klsends, any other reply stores state "0" and keeps the text as the
                    // error message.
                    if (resultText == "OK")
                    {
                        payState.state = "1";
                    }
                    else
                    {
                        payState.state = "0";
                        payState.errmsg = resultText;
                    }

                    payState.gameName = gamename;
                    payState.gameUserName = passports;
                    payState.price = smoney;

                    payState.cardNum = sCardNo;
                    payState.cardPass = sCardPss;


                    // Counted and appended exactly as in klsends, so both senders build the same
                    // result strings.
                    cardnumbersresult++;

                    OrderNoResult = OrderNoResult + billNo + "|";
                    suborderstate = suborderstate + payState.state + "|";
                    errmessage = errmessage + payState.errmsg + "|";
                    sendcardnumberstr = sendcardnumberstr + sCardNo + "|";

                    Session["PayState"] = payState;

                    Session["OrderNoResult"] = OrderNoResult;
                    Session["suborderstate"] = suborderstate;
                    Session["errmessage"] = errmessage;
                    Session["sendcardnumberstr"] = sendcardnumberstr;

                    if (sendcardnumber == cardnumbersresult)
                    {
                        // The redirect carries the bill number of the card just handled, which for
                        // several cards is the last one sent.
                        Response.Redirect("Result.aspx?OrderNo="+billNo);
                    }
                    }
                    catch (Exception ex)
                    {
                        // On failure the message is written, and this card is neither counted nor
                        // added to the result strings.
                        Response.Write("提交失败，请联系接口商！" + ex.Message);
                    }
                }

        /// <summary>
        /// Maps a pay type id to the one-letter code sent as pay_type; for example, 5 gives "a",
        /// and ids without a case, such as 20 or 129, give "z".
        /// </summary>
        private string YwyqsCardType(int cardId)
        {
            switch (cardId)
            {
                    case 4:
                        return "x";//联通卡
                    case 5:
                        return "a";//盛大卡
                    case 7:
                        return "c";//征途卡
                    case 8:
                        return "b";//骏网一卡通
                    case 9:
                        return "r";//Q币卡
                    case 10:
                        return "d";//征途卡
                    case 11:
                        return "q";//久游卡
                    case 12:
                        return "n";//完美卡
                    case 13:
                        return "m";//网易卡
                    case 14:
                        return "n";//搜狐卡
                    case 15:
                         return "y";//电信卡
                    case 16:
                         return "l";//天宏一卡通
                    case 18:
                        return "g";//幻元素卡

                        case 19:
                         return "e";//纵游卡

                   case 21:
                         return "f";//网易卡

                    default:
                         return "z";//未知卡
            }

    

        }

        /// <summary>
        /// Looks up the ka_type1 code by joining the pay type id and the amount text into one key:
        /// pay type 5 and "10" give "510", which maps to "92". A key that is not present returns
        /// "00".
        /// </summary>
        private string YwyqsMoneyType(int payType,string money) {
            // The table is built anew on every call.
            System.Collections.Generic.Dictionary<string, string> paymentTypeCode = new System.Collections.Generic.Dictionary<string, string>();
            paymentTypeCode.Clear();

            paymentTypeCode.Add("95", "78");    // 邮政充值卡5元
            paymentTypeCode.Add("910", "79");    // 邮政充值卡10元
            paymentTypeCode.Add("915", "80");    // 邮政充值卡15元
            paymentTypeCode.Add("930", "81");    // 邮政充值卡30元
            paymentTypeCode.Add("960", "82");    // 邮政充值卡60元
            paymentTypeCode.Add("9100", "86");    // 邮政充值卡100元
            paymentTypeCode.Add("9200", "134");    // 邮政充值卡200元

            paymentTypeCode.Add("420", "129");        // 搜狐卡20元面值
            paymentTypeCode.Add("430", "130");        // 搜狐卡30元面值
            paymentTypeCode.Add("450", "135");        // 搜狐卡50元面值
            paymentTypeCode.Add("4100", "136");        // 搜狐卡100元面值
            paymentTypeCode.Add("4300", "137");        // 搜狐卡300元面值
            paymentTypeCode.Add("4500", "138");        // 搜狐卡500元面值

            paymentTypeCode.Add("510", "92");        //盛大点卡10元面值
            paymentTypeCode.Add("530", "52");        //盛大点卡30元面值
            paymentTypeCode.Add("550", "4");        //盛大点卡50元面值
            paymentTypeCode.Add("5100", "5");        //盛大点卡100元面值
            paymentTypeCode.Add("5300", "114");        //盛大点卡300元面值

            paymentTypeCode.Add("75", "38"); // 中国电信卡面额5元
            paymentTypeCode.Add("710", "6"); // 中国电信卡面额10元
            paymentTypeCode.Add("715", "93"); // 中国电信卡面额15元
            paymentTypeCode.Add("725", "110"); // 中国电信卡面额25元
            paymentTypeCode.Add("730", "7"); // 中国电信卡面额30元
            paymentTypeCode.Add("735", "111"); // 中国电信卡面额35元
            paymentTypeCode.Add("745", "8"); // 中国电信卡面额45元
            paymentTypeCode.Add("750", "47"); // 中国电信卡面额50元
            paymentTypeCode.Add("7100", "9"); // 中国电信卡面额100元
            paymentTypeCode.Add("7300", "112"); // 中国电信卡面额300元
            paymentTypeCode.Add("7350", "113"); // 中国电信卡面额350元
            paymentTypeCode.Add("71000", "48"); // 中国电信卡面额1000元

            paymentTypeCode.Add("85", "49");    // 完美卡面额5元
            paymentTypeCode.Add("86", "66");    // 完美卡面额6元

            paymentTypeCode.Add("810", "10");        // 神州行充值卡面额10元
            paymentTypeCode.Add("815", "11");        // 神州行充值卡面额15元
            paymentTypeCode.Add("830", "12");        // 神州行充值卡面额30元
            paymentTypeCode.Add("850", "13");        // 神州行充值卡面额50元
            paymentTypeCode.Add("8100", "14");        // 神州行充值卡面额100元

            paymentTypeCode.Add("1010", "39");        // 征途卡面值10元
            paymentTypeCode.Add("1015", "121");        // 征途卡面值15元
            paymentTypeCode.Add("1020", "40");        // 征途卡面值20元
            paymentTypeCode.Add("1025", "122");        // 征途卡面值25元
            paymentTypeCode.Add("1030", "50");        // 征途卡面值30元
            paymentTypeCode.Add("1050", "42");        // 征途卡面值50元
            paymentTypeCode.Add("1060", "43");        // 征途卡面值60元
            paymentTypeCode.Add("10100", "44");        // 征途卡面值100元
            paymentTypeCode.Add("10300", "45");        // 征途卡面值300元
            paymentTypeCode.Add("10468", "70");        // 征途卡面值468元

            paymentTypeCode.Add("115", "71");         // 骏网一卡通面值5元
            paymentTypeCode.Add("1110", "72");        // 骏网一卡通面值10元
            paymentTypeCode.Add("1115", "73");        // 骏网一卡通面值15元
            paymentTypeCode.Add("1120", "147");       // 骏网一卡通面值20元
            paymentTypeCode.Add("1125", "76");        // 骏网一卡通面值25元
            paymentTypeCode.Add("1130", "74");        // 骏网一卡通面值30元
            paymentTypeCode.Add("1150", "75");        // 骏网一卡通面值50元
            paymentTypeCode.Add("11100", "145");        // 骏网一卡通面值100元
            paymentTypeCode.Add("1215", "115");        // 骏网一卡通面值15元
            paymentTypeCode.Add("1230", "116");        // 骏网一卡通面值30元
            paymentTypeCode.Add("1250", "117");        // 骏网一卡通面值50元
            paymentTypeCode.Add("12100", "118");        // 骏网一卡通面值100元

            paymentTypeCode.Add("1310", "146");        // QQ卡面值10元
            paymentTypeCode.Add("1315", "53");        // QQ卡面值15元
            paymentTypeCode.Add("1330", "54");        // QQ卡面值30元
            paymentTypeCode.Add("1550", "148");        // QQ卡面值50元
            paymentTypeCode.Add("15100", "149");        // QQ卡面值100元

            paymentTypeCode.Add("185", "154");        // 久游卡5元
            paymentTypeCode.Add("1810", "155");        // 久游卡10元
            paymentTypeCode.Add("1830", "156");        // 久游卡30元
            paymentTypeCode.Add("18100", "157");        // 久游卡100元

            paymentTypeCode.Add("2115", "151");        // 网易15元
            paymentTypeCode.Add("2130", "152");        // 网易30元
            paymentTypeCode.Add("2150", "153");        // 网易50元

            paymentTypeCode.Add("1910", "162");        // 纵游卡10元
            paymentTypeCode.Add("1915", "163");        // 纵游卡15元
            paymentTypeCode.Add("1930", "164");        // 纵游卡30元
            paymentTypeCode.Add("1950", "165");        // 纵游卡50元
            paymentTypeCode.Add("19100", "166");        // 纵游卡100元

            paymentTypeCode.Add("145", "55");        // 联通卡面值5元
            paymentTypeCode.Add("1410", "56");        // 联通卡面值10元
            paymentTypeCode.Add("1415", "57");        // 联通卡面值15元
            paymentTypeCode.Add("1430", "58");        // 联通卡面值30元
            paymentTypeCode.Add("1440", "63");        // 联通卡面值40元
            paymentTypeCode.Add("14100", "77");        // 联通卡面值100元

            paymentTypeCode.Add("165", "216");        // 天宏一卡通5元
            paymentTypeCode.Add("1610", "213");        // 天宏一卡通10元
            paymentTypeCode.Add("1615", "217");        // 天宏一卡通15元
            paymentTypeCode.Add("1630", "218");        // 天宏一卡通30元
            paymentTypeCode.Add("1650", "219");        // 天宏一卡通50元
            paymentTypeCode.Add("16100", "220");        // 天宏一卡通100元

            // The amount must match the key text exactly: "10.00" makes "510.00", which is not
            // present, so the result is "00".
            if (paymentTypeCode.ContainsKey(payType + "" + money))
            {
                return paymentTypeCode[payType+""+money];
            }
            return "00";
        }
        #endregion
    }
}
