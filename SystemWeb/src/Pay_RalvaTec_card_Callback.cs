/*
 * Processes a card-payment notification for interface 2 through SZX.VerifyCallback, logging the
 * raw URL and the result code with SZX.logURL. A verified request is answered "SUCCESS" before
 * Logic runs, so that reply does not depend on the outcome. For code "1", Logic reconciles the
 * order price with the reported amount and, if CheckStatus allows, marks the order paid and calls
 * SendYb. Failed verification goes to HmacError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.ralvatec.cmbn;
using com.ralvatec.bank;
using SystemModel;
using SystemBLL;

public partial class Pay_RalvaTec_card_Callback : System.Web.UI.Page
{
    protected HtmlForm form1;
    private static readonly Object thisLock = new Object();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            SystemModel.Sys.InterfaceModel inter = new SystemModel.Sys.InterfaceModel();
            inter.id = 2;
            DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(inter);
            p1_MerId = dsinter.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
            keyValue = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
            SZX.logURL(Request.RawUrl);
            SZXCallbackResult result = SZX.VerifyCallback(FormatQueryString.GetQueryString("r0_Cmd")
            , FormatQueryString.GetQueryString("r1_Code")
            , FormatQueryString.GetQueryString("p1_MerId")
            , FormatQueryString.GetQueryString("p2_Order")
            , FormatQueryString.GetQueryString("p3_Amt")
            , FormatQueryString.GetQueryString("p4_FrpId")
            , FormatQueryString.GetQueryString("p5_CardNo")
            , FormatQueryString.GetQueryString("p6_confirmAmount")
            , FormatQueryString.GetQueryString("p7_realAmount")
            , FormatQueryString.GetQueryString("p8_cardStatus")
            , FormatQueryString.GetQueryString("p9_MP")
            , FormatQueryString.GetQueryString("pb_BalanceAmt")
            , FormatQueryString.GetQueryString("pc_BalanceAct")
            , FormatQueryString.GetQueryString("hmac"));
            SZX.logURL(result.R1_Code);
            if (string.IsNullOrEmpty(result.ErrMsg))
            {
                // The reply is written first. With a code other than "1", the response reads
                // "SUCCESS" followed by the failure text.
                Response.Write("SUCCESS");
                Logic(result);
            }
            else
            {
                HmacError(result);
            }
        }
    }

    protected void Logic(SZXCallbackResult result)
    {
        if (result.R1_Code == "1")
        {
            // The repair, the check and the update all run inside the lock, so another
            // notification in this process cannot interleave with them.
            lock (thisLock)
            {

                // A differing amount is not rejected. RepairOrder gets the reported amount before
                // the status check: an order priced 100 and reported as 50 is passed to
                // RepairOrder with 50.
                if (SystemBLL.Order.OrderBLL.GetOrderPrice(result.P2_Order) != float.Parse(result.P3_Amt))
                    SystemBLL.Order.UpdateOrders.RepairOrder(result.P2_Order, float.Parse(result.P3_Amt));
                if (SystemBLL.Order.OrderBLL.CheckStatus(result.P2_Order))
                {
                    int updatedRows = OrderState.OrderUpdateState(result.P2_Order);
                    SensYb ybSender = new SensYb();
                    ybSender.SendYb(result.P2_Order, CBType.Pt);
                }
            }
        }
        else
        {
            Response.Write("交易失败!");
        }
    }

    /// <summary>
    /// Writes the received hmac and the verifier's ErrMsg after the invalid-signature text.
    /// </summary>
    protected void HmacError(SZXCallbackResult result)
    {
        Response.Write("交易签名无效!");
        Response.Write("<BR>RalvaTec-HMAC:" + result.Hmac);
        Response.Write("<BR>LocalHost:" + result.ErrMsg);
    }
    /// <summary>
    /// Static fields, written on each load and shared across requests.
    /// </summary>
    private static string p1_MerId;
    private static string keyValue;
}
