/*
 * Handles the payment result sent back in the query string for interface record 16. Md5Pay checks
 * the result using the stored merchant ID and key. When the result is successful and the payment
 * covers the order, the order is marked paid and a callback is sent. The shopper is then
 * redirected to the show-pay page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using SystemModel.Game;
using SystemBLL.Game;
using SystemBLL.Order;

public partial class Pay_TenPay_payresult : System.Web.UI.Page
{
    private string billNo = "";
    /// <summary>
    /// Static, so a single lock object is shared by every request in this application instance.
    /// </summary>
    private static object thisLock = new object();

    protected void Page_Load(object sender, EventArgs e)
    {
        string errmsg = "";
        PayListModel model = new PayListModel();
        model.id = 16;
        DataSet ds = PayListDLL.GetCardKEY(model);

        Md5Pay pay = new Md5Pay();
        pay.Bargainor_id = ds.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        pay.Key = ds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

        if (pay.GetPayValueFromUrl(Request.QueryString, out errmsg))
        {
            string host = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;
            string showUrl = host + "/Pay/721k/ShowPay.aspx";
            string redirect = "<meta content=\"China TENCENT\" name=\"TENCENT_ONLINE_PAYMENT\">\n<script language=\"javascript\">\nwindow.location.href='" + showUrl + "';\n</script>";
            billNo = pay.Transaction_id;

            if (pay.Pay_Result == 0)
            {
                //订单金额(分)不大于实际支付金额时才更新订单
                if (!(long.Parse((OrderBLL.GetOrderPrice(pay.Transaction_id) * 100f).ToString()) > pay.Total_fee))
                {
                    lock (thisLock)
                    {
                        // The status check and the update run together under the lock, so
                        // concurrent results in this process cannot both pass the check before
                        // either one updates.
                        if (OrderBLL.CheckStatus(pay.Transaction_id))
                        {
                            int result = OrderState.OrderUpdateState(pay.Transaction_id);
                            SensYb yb = new SensYb();
                            yb.SendYb(pay.Transaction_id, CBType.Pt);
                        }
                    }
                    Response.Write(redirect);
                }
                else
                {
                    // An underpaid order is left unchanged, but the shopper is redirected the same
                    // way.
                    Response.Write(redirect);
                }
            }
            else
            {
                Response.Write("支付失败errmsg<br/>");
            }
        }
        else
        {
            errmsg = "认证签名失败";
            Response.Write("认证签名失败<br/>");
        }
    }
}
