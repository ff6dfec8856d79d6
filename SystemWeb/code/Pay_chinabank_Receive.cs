/*
 * Handles the payment return for a gateway whose signature is MD5 over v_oid, v_pstatus, v_amount,
 * v_moneytype and the configured key, concatenated with no separators. The checks run in order:
 * signature, then status 20, then an amount at or above the stored order price. Only after all
 * three does it mark the order paid and call SensYb under a lock. Every branch writes a
 * human-readable message.
 */
using System;
using System.Data;
using System.Web.Security;
using SystemBLL.Order;

/// <summary>
/// 网银在线返回 (~/Pay/chinabank/Receive.aspx, Send.aspx 的 v_url 即 ~/Pay/721k/Receive.aspx)
/// v_md5str = MD5(v_oid+v_pstatus+v_amount+v_moneytype+key) 大写, v_pstatus 20 = 支付成功
/// </summary>
public class Pay_chinabank_Receive : System.Web.UI.Page
{
    private static object thisLock = new object();
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel interfaceEntity = new SystemModel.Sys.InterfaceModel();
        interfaceEntity.id = 7;
        DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(interfaceEntity);
        string key = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim();//密钥
        string v_oid = Request["v_oid"];
        string v_pstatus = Request["v_pstatus"];
        string v_amount = Request["v_amount"];
        string v_moneytype = Request["v_moneytype"];
        string v_md5str = Request["v_md5str"];

        // With no separators, field boundaries are not marked, so the hash depends only on the
        // joined text in this order.
        string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(v_oid + v_pstatus + v_amount + v_moneytype + key, "md5").ToUpper();
        if (md5 != v_md5str)
        {
            Response.Write("校验失败,数据可疑");
        }
        else if (v_pstatus != "20")
        {
            Response.Write("支付失败");
        }
        else if (OrderBLL.GetOrderPrice(v_oid) <= float.Parse(v_amount))
        {
            // The static lock keeps the status check and update for one order from interleaving
            // between requests in this process.
            lock (thisLock)
            {
                if (OrderBLL.CheckStatus(v_oid))
                {
                    OrderState.OrderUpdateState(v_oid);
                    new SensYb().SendYb(v_oid, CBType.Pt);
                }
            }
            // The reply contains HTML line breaks, so it is shown as a page, unlike the short
            // codes the other callbacks return.
            Response.Write("支付成功!,请到指定NPC领取元宝<br>订单号:" + v_oid + "<br>支付金额:" + v_amount);
        }
        else
        {
            Response.Write("支付失败,原因：提交金额与支付金额不符！");
        }
    }
}
