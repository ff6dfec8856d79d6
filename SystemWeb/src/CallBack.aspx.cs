/*
 * Processes the payment gateway's asynchronous payment notification. It loads the merchant key
 * from interface record 16 and rebuilds an MD5 signature from the posted fields in a fixed order.
 * Any mismatch is answered with "[error]". For a "Y" pay status, it works under a process-wide
 * lock: it first corrects the stored order amount if it differs from the notified one, then marks
 * the order paid and triggers a follow-up send when the status check allows. It then answers
 * "[Succeed]".
 */
using System;
using System.Data;
using SystemBLL.Order;
using SystemModel.Order;
using SystemBLL;
using SystemBLL.Sys;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
/// <summary>
/// 这是网关的异步通知范例,网关返回支付信息,
/// 通知该页做出相应处理
/// </summary>
public partial class Pay_vovline_CallBack : System.Web.UI.Page
{
    /// <summary>
    /// 定义一个锁，防止多线程同时补单时导致加款两次
    /// </summary>
    private static object thisLock = new object(); 
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel model=new SystemModel.Sys.InterfaceModel();
        model.id=16;
       DataSet interDs=InterfaceBLL.GetList(model);
        string strKey = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        string merId = Request["p_mid"];
        string refId = Request["p_refid"];
        string orderNo = Request["p_orderid"];
        string Language = Request["p_language"];
        string orderDate = Request["p_orderdate"];
        string price = Request["p_amount"];
        string status = Request["p_paystatus"];
        string priceType = Request["p_currency"];
        string buyerId = Request["p_refid"];
        string payDate = Request["p_refdate"];
        string remark = Request["remark"];
        string signature = Request["p_signature"];
        // The concatenation order and the key at the end are part of the signature scheme.
        // Reordering any field makes every genuine notification fail verification. Absent request
        // fields are null and concatenate as empty strings.
        string mySignature = merId + Language + orderNo + orderDate + priceType + price + remark +
            refId + payDate + status + strKey;
        string mySignHash = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(mySignature, "MD5");
        // The case-insensitive comparison lets a lowercase hex signature match the uppercase hash.
        // An absent signature is rejected before any comparison.
        if (string.IsNullOrEmpty(signature) || !string.Equals(signature.Trim(), mySignHash, StringComparison.OrdinalIgnoreCase))
        {
            Response.Write("[error]");
            Response.End();
            return;
        }

        if (status == "Y" )//表示支付成功
        {
            //防止多线程同时请求本页面导致处理业务两次
            lock(thisLock)
            {
                // The amount arrives in hundredths: a p_amount of "1050" parses to 1050 and
                // becomes 10.5. The comparison is exact, so any difference from the stored price
                // calls RepairOrder before the status update.
                if (OrderBLL.GetOrderPrice(orderNo) != (float.Parse(price)) / 100)//判断订单金额是否和返回的一致，如果不一致就调整订单
                {
                    UpdateOrders.RepairOrder(orderNo, (float.Parse(price)) / 100);//调整订单金额，补差价
                }
                //修改订单状态值为1,表示支付成功,漏单处理优化修改了修改订单状态表的为结束时的调用，此方法需要检测是否存在订单编号和判断是否再次修改同一个订单
                if (OrderBLL.CheckStatus(orderNo))
                {
                    // The status change and the follow-up send both run inside the lock, after
                    // CheckStatus. Two concurrent notifications for one order in this process
                    // therefore cannot both pass the check before one of them updates the state.
                    OrderState.OrderUpdateState(orderNo);
                    SensYb sb = new SensYb();
                    sb.SendYb(orderNo, CBType.Pt);
                }
            }
            // "[Succeed]" is written even when CheckStatus declined the order, so a repeated
            // notification for an already handled order is still acknowledged.
            Response.Write("[Succeed]");
            Response.End();
        }
        else//其他状态包括支付失败和支付返回上传记录
        {
            Response.Write("[error]");
            Response.End();
        }
    }
}
