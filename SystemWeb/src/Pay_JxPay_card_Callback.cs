/*
 * Handles a card-payment notification for interface 11. It reads the order, the amount and the
 * fields of the first card, rebuilds the signed string in the card-specific field order and checks
 * its lower-case MD5 against verifystring. If the signature matches, result is Y and the amount
 * exactly equals the order price, it marks the order paid and calls SendYb under a shared lock,
 * then answers with a bare "Y". A different amount gets a failure text and a bad signature gets a
 * suspicious-data text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Pay_JxPay_card_Callback : System.Web.UI.Page
{
    protected HtmlForm form1;
    /// <summary>
    /// The lock is static readonly, so every request in the process shares it for the status check
    /// and the update.
    /// </summary>
    private static readonly Object thisLock = new Object();
    protected string version_id;
    protected string merchant_id;
    protected string verifystring;
    protected string order_date;
    protected string order_id;
    protected string result;
    protected string amount;
    protected string currency;
    protected string pay_sq;
    protected string pay_date;
    /// <summary>
    /// count is part of the signature, but only the card fields with suffix 1 are read.
    /// </summary>
    protected string count;
    protected string card_num1;
    protected string card_pwd1;
    protected string pm_id1;
    protected string pc_id1;
    protected string card_status1;
    protected string card_code1;
    protected string card_date1;
    protected string r1;
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel inter = new SystemModel.Sys.InterfaceModel();
        inter.id = 11;
        DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(inter);
        string merchant_key = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim(); 
        version_id = Request["version_id"];
        merchant_id = Request["merchant_id"];
        verifystring = Request["verifystring"];
        order_date = Request["order_date"];
        order_id = Request["order_id"];
        result = Request["result"];
        amount = Request["amount"];
        currency = Request["currency"];
        pay_sq = Request["pay_sq"];
        pay_date = Request["pay_date"];
        count = Request["count"];
        card_num1 = Request["card_num1"];
        card_pwd1 = Request["card_pwd1"];
        pm_id1 = Request["pm_id1"];
        pc_id1 = Request["pc_id1"];
        card_status1 = Request["card_status1"];
        card_code1 = Request["card_code1"];
        card_date1 = Request["card_date1"];
        r1 = Request["r1"];
        
        /*支付验证有效性*/
        String signSource = "version_id=" + version_id + "" + "&merchant_id=" + merchant_id + "" + "&order_id=" + order_id + "" + "&result=" + result + "" + "&order_date=" + order_date + "" + "&amount=" + amount + "" + "&currency=" + currency + "" + "&pay_sq=" + pay_sq + "" + "&pay_date=" + pay_date + "" + "&count=" + count + "" + "&card_num1=" + card_num1 + "" + "&card_pwd1=" + card_pwd1 + "" + "&pc_id1=" + pc_id1 + "" + "&card_status1=" + card_status1 + "" + "&card_code1=" + card_code1 + "" + "&card_date1=" + card_date1 + "" + "&r1=" + r1 + "" + "&merchant_key=" + merchant_key;
        // This signed string differs from the bank page's: result follows order_id, and the string
        // includes count and the card fields. pm_id1 is read from the request but is not part of
        // the signature. ToLower matches the hash to a lower-case signature.
        String expectedSign = FormsAuthentication.HashPasswordForStoringInConfigFile(signSource, "md5").ToLower();
        if (verifystring.Equals(expectedSign))
        {
            // Results other than Y produce no response body.
            if (result.Equals("Y")){
                // The two floats must be exactly equal, so overpayment fails here. Example: price
                // 50 with amount "50.00" passes, and "50.01" fails.
                if (SystemBLL.Order.OrderBLL.GetOrderPrice(order_id) == float.Parse(amount))
                {
                    lock (thisLock)
                    {
                        // The update and SendYb run only when CheckStatus returns true. "Y" is
                        // written either way once the amount matches.
                        if (SystemBLL.Order.OrderBLL.CheckStatus(order_id))
                        {
                            int updatedRows = OrderState.OrderUpdateState(order_id);
                            SensYb ybSender = new SensYb();
                            ybSender.SendYb(order_id, CBType.Pt);
                        }
                        
                    }
                    // The reply is a bare "Y", not an HTML receipt as on the bank page.
                    Response.Write("Y");
                    Response.End();
                }
                else
                {
                    Response.Write("支付失败！原因：提交金额与支付金额不符");
                    Response.End();
                }

            }
        }
        else
        {
            Response.Write("数据可疑");
        }
    }
}
