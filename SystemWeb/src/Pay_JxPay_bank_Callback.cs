/*
 * Handles a bank-payment notification for interface 10. It loads the merchant key, rebuilds the
 * signed string from the request fields in a fixed order and compares its lower-case MD5 with
 * verifystring. If the signature matches, result is Y and the paid amount is at least the order
 * price, it marks the order paid and calls SendYb under a lock shared by the process. It then
 * writes an HTML receipt.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// 充值后的回调地点桥
/// </summary>
public partial class Pay_JxPay_bank_Callback : System.Web.UI.Page
{
    /// <summary>
    /// The lock is static, so every request to this page in the process shares it. The status check
    /// and the update inside it are not interleaved with another notification.
    /// </summary>
    private static object thisLock = new Object();
    protected string version_id;
    protected string merchant_id;
    protected string verifystring;
    protected string order_date;
    protected string order_id;
    protected string amount;
    protected string currency;
    protected string pay_sq;
    protected string pay_date;
    protected string pc_id;
    protected string result;
    protected HtmlForm form1;
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel inter = new SystemModel.Sys.InterfaceModel();
        inter.id = 10;
        DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(inter);
        // The key comes from the first row of the "ds" table returned for interface 10.
        string merchant_key = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim(); 
        version_id = Request["version_id"];
        merchant_id = Request["merchant_id"];
        verifystring = Request["verifystring"];
        order_date = Request["order_date"];
        order_id = Request["order_id"];
        amount = Request["amount"];
        currency = Request["currency"];
        pay_sq = Request["pay_sq"];
        pay_date = Request["pay_date"];
        pc_id = Request["pc_id"];
        result = Request["result"];
        GamePayLog.wirteLog("call订单号：" + order_id);
        // Field names and order must match the signer's exactly. A field absent from the request
        // adds an empty value, so the hash differs.
        String signSource = "version_id=" + version_id + "" + "&merchant_id=" + merchant_id + "" + "&order_date=" + order_date + "" + "&order_id=" + order_id + "" + "&amount=" + amount + "" + "&currency=" + currency + "" + "&pay_sq=" + pay_sq + "" + "&pay_date=" + pay_date + "" + "&pc_id=" + pc_id + "" + "&result=" + result + "" + "&merchant_key=" + merchant_key;
        // HashPasswordForStoringInConfigFile returns upper-case hex, so ToLower is needed to
        // compare it with a lower-case signature.
        String expectedSign = FormsAuthentication.HashPasswordForStoringInConfigFile(signSource, "md5").ToLower();
        GamePayLog.wirteLog("callback 1");
        if (verifystring.Equals(expectedSign))
        {
            
            // Only result Y is processed. Any other value leaves the response body empty.
            if (result.Equals("Y")){
                // Overpayment is accepted: with a price of 100, an amount of 100.5 passes and 99
                // fails.
                if (SystemBLL.Order.OrderBLL.GetOrderPrice(order_id) <= float.Parse(amount))
                {
                    lock (thisLock)
                    {
                        // The update and SendYb run only when CheckStatus returns true. The
                        // success text is written either way.
                        if (SystemBLL.Order.OrderBLL.CheckStatus(order_id))
                        {
                            OrderState.OrderUpdateState(order_id);
                            new SensYb().SendYb(order_id, CBType.Pt);
                        }
                    }
                    Response.Write("支付成功!<br>订单号:" + order_id + "<br>支付金额:" + amount + "<br><BR>");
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
            GamePayLog.wirteLog("callback 数据可疑");
            Response.Write("数据可疑");
        }
    }
}
