/*
 * Handles a payment gateway's server notification. It loads the signing key from the interface
 * record with a fixed id, recomputes the signature over orderid, opstate and ovalue, and answers
 * with an opstate code. A bad signature answers -2. A verified success whose amount covers the
 * order price marks the order paid and calls SensYb, provided CheckStatus allows it. Anything else
 * answers -1.
 */
using System;
using System.Data;
using System.Web.Security;
using SystemBLL.Order;

/// <summary>
/// 易卡支付回调 (~/Pay/Eka/Callback.aspx; Send.aspx 与 Cz.aspx 的 callbackurl 为 ~/Pay/721k/Callback.aspx)
/// sign = md5("orderid=&amp;opstate=&amp;ovalue=" + key) 小写, opstate 0 = 成功, 回复 opstate=0
/// </summary>
public class Pay_Eka_Callback : System.Web.UI.Page
{
    private static object thisLock = new object();
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel model = new SystemModel.Sys.InterfaceModel();
        model.id = 12;
        DataSet interDs = SystemBLL.Sys.InterfaceBLL.GetList(model);
        string strKey = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        string orderid = Request["orderid"];
        string opstate = Request["opstate"];
        string ovalue = Request["ovalue"];
        string rawInfo = string.Format("orderid={0}&opstate={1}&ovalue={2}", orderid, opstate, ovalue);
        // FormsAuthentication returns uppercase hex, so the hash is lowercased before the exact
        // string comparison with the received sign.
        if (FormsAuthentication.HashPasswordForStoringInConfigFile(rawInfo + strKey, "MD5").ToLower() != Request["sign"])
        {
            Response.Write("opstate=-2");
        }
        else if (opstate == "0" && OrderBLL.GetOrderPrice(orderid) <= float.Parse(ovalue))
        {
            // The static lock serializes the check and update across requests in this process. Two
            // notifications for the same order therefore cannot both pass CheckStatus before its
            // status changes.
            lock (thisLock)
            {
                if (OrderBLL.CheckStatus(orderid))
                {
                    OrderState.OrderUpdateState(orderid);
                    new SensYb().SendYb(orderid, CBType.Pt);
                }
            }
            Response.Write("opstate=0");
        }
        else
        {
            Response.Write("opstate=-1");
        }
    }
}
