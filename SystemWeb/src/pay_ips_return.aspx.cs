/*
 * Checks a payment gateway's return request. It loads the signing key from interface record 13 and
 * rebuilds an MD5 signature from six request fields plus that key. The result is compared with the
 * signature the request supplied. If the signature matches, succ is "Y" and the stored order price
 * does not exceed the paid amount, it updates the order and calls SensYb.SendYb under a lock, then
 * shows a confirmation.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Order;
using SystemBLL.Sys;
using SystemModel.Order;
using SystemModel.Sys;



public partial class Pay_ips_Return : System.Web.UI.Page
{




    /// <summary>
    /// The lock is static, so it is shared by all requests to this page within one process.
    /// </summary>
    private static object thisLock = new object();
    protected void Page_Load(object sender, EventArgs e)
    {
        InterfaceModel im = new InterfaceModel();
        im.id = 13;
        DataSet ds = InterfaceBLL.GetList(im);
        String key = ds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        String billno = Request["billno"];
        String amount = Request["amount"];
        String currency_type = Request["Currency_type"];
        String date = Request["date"];
        String succ = Request["succ"];
        String msg = Request["msg"];
        String attach = Request["attach"];
        String ipsbillno = Request["ipsbillno"];
        String retencodetype = Request["retencodetype"];
        String signature = Request["signature"];

        // The fields are joined with no separators in exactly this order; msg, attach and
        // retencodetype are not signed.
        string Md5_str = billno + amount + date + succ + ipsbillno + currency_type;
        bool signValid = false;

        String SignMD5text = Md5_str + key;
        // HashPasswordForStoringInConfigFile returns uppercase hex, so the result is lowercased to
        // match the signature's case.
        String sign = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(SignMD5text, "MD5").ToLower();
        if (sign == signature)
        {
            signValid = true;
        }





        if (signValid)
        {


            if (succ != "Y")
            {
                Response.Write("交易失败！");
                Response.End();
            }
            else
            {
                    // An overpayment also passes this check; for example, a price of 100 with an
                    // amount of "100.00" goes through.
                    if (OrderBLL.GetOrderPrice(billno) <= float.Parse(amount))
                    {
                        // Keeps the CheckStatus test and the state update together, so two
                        // concurrent callbacks for one bill in the same process cannot both pass
                        // CheckStatus and both update.
                        lock (thisLock)
                        {
                            if (OrderBLL.CheckStatus(billno))
                            {
                                int updatedRows = 3;


                                updatedRows = OrderState.OrderUpdateState(billno);


                                SensYb updateYb = new SensYb();

                                updateYb.SendYb(billno, CBType.Pt);
                            }
                        }

                        // This is written whether or not CheckStatus passed, so a repeated
                        // callback for a paid order still gets the success text.
                        Response.Write("支付成功!,请到指定NPC领取元宝<br>订单号:" + HttpUtility.HtmlEncode(billno) + "<br>支付金额:" + HttpUtility.HtmlEncode(amount) + "<br><BR>");

                        Response.End();
                    }
                    else
                    {
                        Response.Write("支付失败!原因：提交金额与支付金额不符。被系统回收<br><BR>");
                        Response.End();
                    }

            }
        }

        else
        {
            // Unlike the other branches, this one does not call Response.End.
            Response.Write("签名不正确！");

        }
    }
    }
