/*
 * Processes a bank-payment notification for interface 2. It loads the merchant id and key, passes
 * the query fields to Buy.VerifyCallback and acts only when ErrMsg comes back empty. With R1_Code
 * "1" and an amount not below the order price, the order is marked paid and SendYb is called under
 * a shared lock. R9_BType "1" then writes an HTML receipt and "2" writes "SUCCESS". Other codes
 * and failed verification write failure texts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using com.ralvatec.bank;
using SystemModel;
using SystemBLL;

/// <summary>
/// 充值后的回调地点桥
/// </summary>
public class Pay_RalvaTec_bank_Callback : System.Web.UI.Page
{
    private static object thisLock = new Object();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the initial GET runs this logic; a postback to the page does nothing.
        if (!Page.IsPostBack)
        {
            SystemModel.Sys.InterfaceModel inter = new SystemModel.Sys.InterfaceModel();
            inter.id = 2;
            DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(inter);
            // These values go into static fields shared by every request in the process. They are
            // not passed to Buy.VerifyCallback here.
            p1_MerId = dsinter.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
            keyValue = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
            // The argument order must match VerifyCallback's parameter list, with hmac last.
            BuyCallbackResult result = Buy.VerifyCallback(FormatQueryString.GetQueryString("p1_MerId")
            , FormatQueryString.GetQueryString("r0_Cmd")
            , FormatQueryString.GetQueryString("r1_Code")
            , FormatQueryString.GetQueryString("r2_TrxId")
            , FormatQueryString.GetQueryString("r3_Amt")
            , FormatQueryString.GetQueryString("r4_Cur")
            , FormatQueryString.GetQueryString("r5_Pid")
            , FormatQueryString.GetQueryString("r6_Order")
            , FormatQueryString.GetQueryString("r7_Uid")
            , FormatQueryString.GetQueryString("r8_MP")
            , FormatQueryString.GetQueryString("r9_BType")
            , FormatQueryString.GetQueryString("rp_PayDate")
            , FormatQueryString.GetQueryString("hmac")
            );
            if (string.IsNullOrEmpty(result.ErrMsg))
            {
                if (result.R1_Code == "1")
                {
                    // Response.End stops the request at this point, so an underpaid order never
                    // reaches the update. Overpayment passes.
                    if (SystemBLL.Order.OrderBLL.GetOrderPrice(result.R6_Order) > float.Parse(result.R3_Amt))
                    {
                        Response.Write("支付失败!原因：提交金额与支付金额不符");
                        Response.End();
                    }
                    // Both R9_BType values run the same guarded update and differ only in the
                    // reply. Any other value writes nothing.
                    if (result.R9_BType == "1")
                    {

                        // CheckStatus and the update run under one lock, so two concurrent
                        // notifications in this process are not interleaved.
                        lock (thisLock)
                        {
                            if (SystemBLL.Order.OrderBLL.CheckStatus(result.R6_Order))
                            {
                                int updatedRows = OrderState.OrderUpdateState(result.R6_Order);
                                SensYb ybSender = new SensYb();
                                ybSender.SendYb(result.R6_Order, CBType.Pt);
                            }
                        }
                        Response.Write("支付成功!,请到指定NPC领取元宝<br>订单号:" + result.R6_Order + "<br>支付金额:" + result.R3_Amt + "<br><BR>");
                    }
                    else if (result.R9_BType == "2")
                    {
                        lock (thisLock)
                        {
                            if (SystemBLL.Order.OrderBLL.CheckStatus(result.R6_Order))
                            {
                                int updatedRows = OrderState.OrderUpdateState(result.R6_Order);
                                SensYb ybSender = new SensYb();
                                ybSender.SendYb(result.R6_Order, CBType.Pt);
                            }
                        }
                        Response.Write("SUCCESS");
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("支付失败!");
                    Response.End();
                }
            }
            else
            {
                Response.Write("交易签名无效!");
                Response.End();
            }
        }
    }

    /// <summary>
    /// Static fields, overwritten on each load and shared across requests.
    /// </summary>
    private static string p1_MerId;
    private static string keyValue;
}
