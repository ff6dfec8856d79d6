/*
 * Handles a payment gateway's notification. It loads the customer id and key from the interface
 * record with a fixed id, rebuilds the signed string, and compares MD5 results. A verified state 1
 * whose amount covers the order price marks the order paid and calls SensYb under a lock, if
 * CheckStatus allows. Replies are "OK", "fail" or a signature-error message.
 */
using System;
using System.Data;
using SystemBLL.Order;

/// <summary>
/// 卡拉通知 (~/Pay/cardla/Receive.aspx; send.aspx 的 noticeUrl 为 ~/Pay/721k/Receive.aspx)
/// sign = MD5("customerid=&amp;ordernumber=&amp;cardno=&amp;ordermoney=&amp;state=&amp;key=") 大写, state 1 = 成功
/// </summary>
public class Pay_cardla_Receive : System.Web.UI.Page
{
    private static object thisLock = new object();
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel interModel = new SystemModel.Sys.InterfaceModel();
        interModel.id = 2;
        DataSet interDs = SystemBLL.Sys.InterfaceBLL.GetList(interModel);
        string customerid = interDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();   //客户ID
        string key = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();   //秘钥
        string ordernumber = Request["ordernumber"];
        string ordermoney = Request["ordermoney"];
        string state = Request["state"];
        // The fields must appear in exactly this order. The customer id comes from configuration,
        // while cardno comes straight from the request and is used only here.
        string sign = Encrypt.MD5Encrypt("customerid=" + customerid + "&ordernumber=" + ordernumber + "&cardno=" + Request["cardno"] + "&ordermoney=" + ordermoney + "&state=" + state + "&key=" + key).ToUpper();
        if (sign != Request["sign"])
        {
            Response.Write("签名错误");
        }
        else if (state == "1" && OrderBLL.GetOrderPrice(ordernumber) <= float.Parse(ordermoney))
        {
            // The static lock serializes CheckStatus and the update across requests in this
            // process, so duplicate notifications cannot both deliver.
            lock (thisLock)
            {
                if (OrderBLL.CheckStatus(ordernumber))
                {
                    OrderState.OrderUpdateState(ordernumber);
                    new SensYb().SendYb(ordernumber, CBType.Pt);
                }
            }
            Response.Write("OK");
        }
        else
        {
            Response.Write("fail");
        }
    }
}
