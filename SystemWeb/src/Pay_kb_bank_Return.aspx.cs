/*
 * Handles a payment gateway's return call. It loads the merchant key from interface record 14,
 * rebuilds a signature string from the query parameters plus that key, and compares its uppercase
 * MD5 with the sign parameter. When the signature matches and result is 1, it takes a process-wide
 * lock and first corrects the stored order price to the reported amount if they differ. If
 * CheckStatus then passes, it updates the order state and passes the bill to SendYb. Otherwise it
 * answers fail, or a signature error text.
 */
#region Using directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using SystemBLL.User;
using SystemModel.User;
using SystemBLL.Game;
using SystemModel.Game;
using SystemBLL.Sys;
using SystemModel.Sys;
using SystemBLL.Order;
using SystemModel.Order;
using System.Net.Sockets;
using System.Web.Mail;
#endregion

/// <summary>
/// Return 的构造
/// </summary>
public partial class Pay_kb_bank_Return : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one lock object is shared by every request in the application domain. Concurrent
    /// callbacks in this process therefore run the price repair, status check and update one at a
    /// time.
    /// </summary>
    private static object thisLock =new object();   
    protected void Page_Load(object sender, EventArgs e)
    {
        InterfaceModel iEntity = new InterfaceModel();
        iEntity.id = 14;
        DataSet dsPayData = InterfaceBLL.GetList(iEntity);

        // Uses the first row's sKey. The key goes into the signed string and is never read from
        // the request.
        string sp_key = dsPayData.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

        //画卡结果
        string result = Request.QueryString["result"];
        ////用户id
        string user_id = Request.QueryString["user_id"];
        ////订单号
        string sp_billno = Request.QueryString["sp_billno"];
        ////商户编号
        string sp_id = Request.QueryString["sp_id"];
        ////合作伙伴编号
        string sp_linkid = Request.QueryString["sp_linkid"];
        ////商户扩展数据
        string sp_extdata = Request.QueryString["sp_extdata"];
        ////充值金额
        string total_fee = Request.QueryString["total_fee"];
        ////md5校验
        string sign_md5 = Request.QueryString["sign"];

        // Missing parameters concatenate as empty text. result and sp_linkid are not signed. Any
        // change to the field order, names or separators changes the hash, and every callback
        // would then fail the check.
        string auth_sign_str = "user_id=" + user_id + "&sp_id=" + sp_id + "&sp_billno=" + sp_billno + "&sp_key=" + sp_key + "&total_fee=" + total_fee + "&sp_extdata=" + sp_extdata;

        ////
        string sign = md5(auth_sign_str, 32).ToUpper();
        //// 比较判断
        if (sign_md5 != sign)
        {
            Response.Write("签名错误");

        }
        else
        {
            if (result == "1")
            {
                lock (thisLock)
                {
                    // The price repair runs before the status check, so the order carries the paid
                    // amount before any state change.
                    if (OrderBLL.GetOrderPrice(sp_billno) != float.Parse(total_fee))
                    {
                        UpdateOrders.RepairOrder(sp_billno, float.Parse(total_fee));
                    }
                    if (OrderBLL.CheckStatus(sp_billno))
                    {
                        int updatedRows = OrderState.OrderUpdateState(sp_billno);

                        SensYb ybSender = new SensYb();
                        ybSender.SendYb(sp_billno, CBType.Pt);
                    }
                }


                // ok is written whenever the signature matches and result is 1, even when
                // CheckStatus was false and nothing was updated.
                Response.Write("ok");


            }
            else
            {

                Response.Write("fail");
            }
        }
    }

    /// <summary>
    /// 生成明文密文
    /// </summary>
    /// <param name="code">长度是16位还是32位</param>
    /// <returns></returns>
    public string md5(string str, int code)
    {
        // A code of 16 returns characters 8 through 23 of the 32-character hex digest. Any other
        // code returns the full digest.
        if (code == 16)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper().Substring(8, 16);

        }
        else
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper();
        }

    }
}
