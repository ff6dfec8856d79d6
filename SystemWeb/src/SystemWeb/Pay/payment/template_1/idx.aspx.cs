/*
 * Starts a bank recharge for a game account. It validates the request fields, picks an
 * order-number scheme and a send page from the configured interface record, and creates a pending
 * order with bonus and fee split through AddOrder. It then redirects to the matching send page
 * with the bill number, the amount and a hash-derived check value. billNo and money are set in
 * Page_Load before AddOrder reads them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.Sys;
using System.Data;
using SystemBLL.Sys;
using SystemBLL.Game;
using SystemModel.Game;
using SystemModel.Template;
using SystemBLL.Template;
using SystemBLL.Order;

namespace SystemWeb.Pay.payment.template_1
{
    public class comBank : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load and AddOrder share these fields: gid, money, passports and billNo come from
        /// the request, and actmoney is computed in AddOrder.
        /// </summary>
        int gid = 0;
        decimal money = new decimal();
        decimal actmoney = new decimal();
        string passports = "";
        string billNo = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // gmsvrid must parse as an int; otherwise int.Parse throws before any validation alert
            // is shown.
            gid = int.Parse(Request["gmsvrid"]);
            passports = Request["gmname"];
            if (string.IsNullOrEmpty(passports))
            {
                // With an empty account only this alert is written, because every later step sits
                // in the else branch.
                Response.Write("<script>alert('账号必须填写！')</script>");
            }
            else
            {
                string qqnum = Request["qqnum"];
                if (!string.IsNullOrEmpty(qqnum))
                {
                    // The QQ number is optional, but when it is given it must be one or more
                    // digits only.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(qqnum, @"^\d+?$"))
                    {
                        Response.Write("<script>alert('请正确填写QQ号码！')</script>");
                        return;
                    }
                }

                string payType = Request["bank"];
                if (string.IsNullOrEmpty(payType))
                {
                    Response.Write("<script>alert('请选择充值银行！')</script>");
                    return;
                }

                int iMoney = 0;
                // TryParse rejects non-integers such as "10.5", and the check also rejects 0. The
                // same string is then parsed again as a decimal.
                if (!int.TryParse(Request["money"], out iMoney) || iMoney == 0)
                {
                    Response.Write("<script>alert('请正确填写充值金额！')</script>");
                    return;
                }

                money = decimal.Parse(Request["money"]);

                #region 随机生成随机单号
                string sPayType = "bank";
                PayListModel model = new PayListModel();
                // Record id 1 is the interface whose pType chooses the bill-number scheme and the
                // redirect target.
                model.id = 1;
                DataSet dsInter = PayListDLL.GetInterfaceInfo(model);
                // Most types take Order.GetCardBillno. "bank" builds yyyyMMdd, then customerID,
                // then HHmmss; for example customerID "1001" at 14:05:09 gives the date digits,
                // then "1001", then "140509".
                switch (dsInter.Tables["ds"].Rows[0]["pType"].ToString().Trim())
                {
                    case "ralvaTec":
                        billNo = Order.GetCardBillno();
                        sPayType = "ralvaTec";
                        break;
                    case "bank":
                        DateTime dt = DateTime.Now;
                        string sDate = dt.ToString("yyyyMMdd");
                        string sTime = dt.ToString("HHmmss");
                        billNo = sDate + dsInter.Tables["ds"].Rows[0]["customerID"].ToString().Trim() + sTime;
                        sPayType = "bank";
                        break;
                    case "jxpay":
                        billNo = Order.GetCardBillno();
                        sPayType = "jxpay";
                        break;
                    case "ykpay":
                        billNo = Order.GetCardBillno();
                        sPayType = "ykpay";
                        break;
                    case "51Card":
                        billNo = Order.GetCardBillno();
                        sPayType = "51Card";
                        break;
                    case "ips":
                        billNo = Order.GetCardBillno();
                        sPayType = "ips";
                        break;
                    case "kuaibao":
                        billNo = Order.GetCardBillno();
                        sPayType = "kuaibao";
                        break;
                    case "70card":
                        billNo = Order.GetCardBillno();
                        sPayType = "70card";
                        break;
                    case "cardla":
                        billNo = Order.GetCardBillno();
                        sPayType = "cardla";
                        break;
                    default:
                        // An unrecognised type ends the response here, before any order is
                        // created.
                        Response.Write("网银支付未设置或者设置错误，请联系平台管理员设置");
                        Response.End();
                        break;

                }
                #endregion

                //创建订单处理
                string gameName = "";
                string templateIdText = "";
                GameInfoModel gmodel = new GameInfoModel();
                gmodel.id = gid;
                DataSet ds = GameInfoDLL.GetGames(gmodel);
                // The game must exist and have a non-zero numeric TempletID. Otherwise the page
                // alerts and goes back, and Response.End stops the hash and redirect below.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    gameName = ds.Tables[0].Rows[0]["gameName"].ToString();
                    templateIdText = ds.Tables[0].Rows[0]["TempletID"].ToString();
                    int templateId = 0;
                    if (int.TryParse(templateIdText, out templateId) && templateId != 0)
                    {
                        TemplateModel templatemodel = TemplateBLL.Temp_GetModel(templateId);
                        // The template's wyzf value is passed as the bonus rate, with pay list
                        // type 1.
                        int iOrderResult = AddOrder(templatemodel.wyzf, 1, templatemodel);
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
                
                // The check value is the MD5 of billNo followed by money as text, lowercased,
                // taking 10 characters from index 5. It is sent as Order to every target except
                // the kuaibao page.
                string sOrder = Encrypt.MD5Encrypt(billNo + money).ToLower().Substring(5, 10);
                if (sPayType == "ralvaTec")
                {
                    // Response.Redirect ends the request. Most targets also receive the chosen
                    // bank code as banktype or type.
                    Response.Redirect("../../pay/RalvaTec/bank/idx.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "&banktype=" + payType + "");
                }
                else if (sPayType == "bank")
                {
                    Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "");
                }
                else if (sPayType == "ykpay")
                {
                    Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "&type=" + payType + "");
                }
                else if (sPayType == "51Card")
                {
                    Response.Redirect("../../Pay/721k/Send_Bank.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "&type=" + payType + "");
                }
                else if (sPayType == "ips")
                {
                    Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "&type=" + payType + "");
                }
                else if (sPayType == "kuaibao")
                {
                    Response.Redirect("../../Pay/721k/bank/Send.aspx?billNo=" + billNo + "&money=" + money + "&type=" + payType + "");
                }
                else if (sPayType == "70card")
                {
                    Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "&type=" + payType + "");
                }
                else if (sPayType == "cardla")
                {
                    Response.Redirect("../../Pay/721k/Send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "&type=" + payType + "");
                }
                else
                {
                    Response.Redirect("../../Pay/721k/bank/send.aspx?billNo=" + billNo + "&money=" + money + "&Order=" + sOrder + "");
                }
            }

        }
        /// <summary>
        /// 创建订单
        /// </summary>
        /// <returns></returns>
        private int AddOrder(string zfpay,int paylisttype,TemplateModel templatemodel)
        {
            try
            {
                int iReturn = -1;
                PayModel model = new PayModel();
                model.payType = paylisttype;
                model.gameID = gid;
                DataSet ds = PayBLL.GetPayGameInfo(model);

                // The recharge proportion is the game-currency multiplier used for ybcount below.
                int rechargeprop = templatemodel.RechargeProportion;

                decimal givemoney = 0m;

                try 
                {
                    // A blank zfpay becomes "0" so the decimal.Parse calls succeed; non-numeric
                    // text still fails.
                    if (string.IsNullOrEmpty(zfpay))
                    {
                        zfpay = "0";
                    }
                    // Type 1 gives a percentage bonus that is not scaled by money: a proportion of
                    // 10 with zfpay "20" gives 10 × 0.2 = 2. Type 0 delegates to
                    // Order.getgudingmoney, and any other type gives 0.
                    if (templatemodel.PresentationType == 1)
                    {
                        givemoney = decimal.Parse(rechargeprop.ToString()) * (decimal.Parse(zfpay) / 100m);
                    }
                    else if (templatemodel.PresentationType == 0)
                    {
                        givemoney = Order.getgudingmoney(zfpay, rechargeprop, money);
                    }
                    else
                    {
                        givemoney = 0m;
                    }
                }
                catch
                {
                    // Any failure while computing the bonus, such as a non-numeric zfpay, results
                    // in no bonus.
                    givemoney = 0m;
                }

                // A proportion of 10 with money 50 gives 500; a bonus of 2 then raises it to 502.
                decimal ybcount = decimal.Parse(rechargeprop.ToString()) * money;

                if (givemoney != 0m)
                {
                    ybcount = givemoney + ybcount;
                }

               
                // Type 1 gives money × (1 + zfpay/100): 50 with "20" gives 60. This parse sits
                // outside the inner try, so non-numeric zfpay throws here. Type 0 adds
                // GetGudingTotalMoney, and any other type keeps money. The result is stored as
                // totoalprice.
                if (templatemodel.PresentationType == 1)
                {
                    actmoney = money + (money * (decimal.Parse(zfpay) / 100));
                }
                else if (templatemodel.PresentationType == 0)
                {
                    actmoney = money + (Order.GetGudingTotalMoney(zfpay, money));
                }
                else
                {
                    actmoney = money;
                }



                model.gameUserName = passports;


                GameInfoModel gameModel = new GameInfoModel();
                gameModel.id = model.gameID;
                // The seller is the userID on the game record; row 0 is assumed to exist.
                int iSellerID = Convert.ToInt32(GameInfoDLL.GetGames(gameModel).Tables["ds"].Rows[0]["userID"].ToString());


                decimal userPercentage = 0m;

                AwardModel awardModel = new AwardModel();
                awardModel.userID = iSellerID;
                awardModel.pid = paylisttype;
                DataSet dsw = PayListDLL.GetUserCard(awardModel);
                //读取该商户的自定义扣量
                try
                {
                    // Uses the seller's own percentage for this pay type. A missing row or
                    // unparsable value falls back to the pay type's default percentage in the
                    // catch.
                    userPercentage = decimal.Parse(dsw.Tables["ds"].Rows[0]["percentage"].ToString());
                }
                catch
                {
                    PayListModel modelpaylist = new PayListModel();
                    modelpaylist.id = model.payType;

                    userPercentage = decimal.Parse(PayListDLL.GetPayTypeInfo(modelpaylist).Tables["ds"].Rows[0]["percentage"].ToString());
                }

               
                // iAgentResult stays 0 throughout, so agentPrice is 0 and sysPrice is not reduced
                // by an agent share.
                decimal iAgentResult = 0m;

                decimal iSysResult = 0m;

                decimal sysPrice = 0m;

                decimal cost = 0m;

                PayListModel modellist = new PayListModel();
                modellist.id = model.payType;
                cost = decimal.Parse(PayListDLL.GetPayTypeInfo(modellist).Tables["ds"].Rows[0]["cost"].ToString());
                
                // sysPrice = (cost − userPercentage)/100 × money, so cost 5, percentage 3 and
                // money 100 give 2. A cost of 0 gives 0.
                if (cost != 0m)
                {
                    sysPrice = (cost - userPercentage - iAgentResult) / 100 * money;
                }
                else
                {
                    sysPrice = 0m;
                }
                
                SystemModel.Order.OrderModel omodel = new SystemModel.Order.OrderModel();
                omodel.userID = iSellerID;
                omodel.gameID = model.gameID;
                omodel.gameUser = model.gameUserName;
                omodel.qq = Request["qqnum"];

                omodel.orderNo = billNo;
                omodel.state = 0;
                omodel.agentState = 0;
                omodel.status = -1;
                omodel.price = money;
                // Convert.ToInt32 rounds a decimal to the nearest integer with ties to even, so
                // 502.5 becomes 502.
                omodel.ybCount = Convert.ToInt32(ybcount);
                // The seller's share is money × percentage/100, followed by the percentage in
                // parentheses; for example 3 and 100 give the amount 3 and then " (3%)".
                omodel.description = (userPercentage / 100) * money + " (" + userPercentage + "%)";
                omodel.userPrice = (userPercentage / 100) * money;
                omodel.agentPrice = iAgentResult;
                omodel.sysPrice = sysPrice;
                omodel.totoalprice = actmoney;
                omodel.clientstate = 0;
                // paylisttype selects the order label; this page always passes 1.
                if (paylisttype == 1)
                    omodel.type = "网银支付";
                else if (paylisttype == 2)
                    omodel.type = "支付宝";
                else
                    omodel.type = "财付通";
                omodel.sendCode = "";
                omodel.sendPass = "";
                omodel.createDate = DateTime.Now;
                iReturn = OrderBLL.InsertData(omodel);


                return iReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
