/*
 * Handles the payment gateway's notification for an order. It rebuilds the signature from the
 * query fields and the key stored in interface record 14. When the payment succeeded and its
 * amount equals the stored order price, it updates the order state and calls SensYb.SendYb for it.
 * The plain-text reply, "ok", "fail" or a signature error, is what the gateway reads.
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
using SystemComm;
public partial class Pay_kb_sx_Return : System.Web.UI.Page
{
    /// <summary>
    /// The lock is static so every request in this application domain shares it.
    /// </summary>
    private static object thisLock = new object();
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel interModel = new SystemModel.Sys.InterfaceModel();
        interModel.id = 14;
        DataSet interDs = SystemBLL.Sys.InterfaceBLL.GetList(interModel);
        string private_key = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        string result = Request.QueryString["result"];             //支付结果
        string sp_id = Request.QueryString["sp_id"];               //商品系统支付ID  //应该是客宝商户ID
        string sp_billno = Request.QueryString["sp_billno"];        //商品系统平台订单号
        string sp_linkid = Request.QueryString["sp_linkid"];        //商品系统用户串，与手机串相同                //应该是 调用方订单号
        string sp_extdata = Request.QueryString["sp_extdata"];      //商品系统扩展字段（没用）
        string total_fee = Request.QueryString["total_fee"];        //卡面值
        string sign = Request.QueryString["sign"];                  //签名
        string user_id = Request.QueryString["user_id"];            //调用方用户ID
        string attach = Request.QueryString["attach"];              //附加信息
        // Field names and order must match the gateway's signing rule; sp_key carries the stored
        // key and is not part of the query.
        string sourceStr = "user_id=" + user_id + "&sp_id=" + sp_id + "&sp_billno=" + sp_billno + "&sp_key=" + private_key + "&total_fee=" + total_fee + "&sp_extdata=" + sp_extdata;
        // Produces 32 uppercase hex characters; the comparison below is case-sensitive, so a
        // lowercase sign fails.
        string getSign = md5(sourceStr, 32).ToUpper();      //加密过后sign
        if (sign != getSign)
        {
            Response.Write("签名错误");
        }
        else
        {
            if (result == "1")
            {
                // This is exact float equality: "10" and "10.00" both parse to 10 and match a
                // price of 10. A missing total_fee makes float.Parse throw.
                if (SystemBLL.Order.OrderBLL.GetOrderPrice(sp_billno) == float.Parse(total_fee))
                {
                    // The lock makes CheckStatus and the update act as one step, so two
                    // notifications for the same order cannot both pass the check and trigger two
                    // sends.
                    lock (thisLock)
                    {
                        if (SystemBLL.Order.OrderBLL.CheckStatus(sp_billno))
                        {
                            int updatedRows = OrderState.OrderUpdateState(sp_billno);
                            SensYb ybSender = new SensYb();
                            ybSender.SendYb(sp_billno, CBType.Pt);
                        }
                    }
                    // "ok" is also written when CheckStatus turns away an order already handled,
                    // so a repeated notification is acknowledged without a second update.
                    Response.Write("ok");
                }
                else
                {
                    Response.Write("fail");
                }
            }
            else
            {
                Response.Write("fail");
            }
        }


    }
    /// <summary>
    /// Code 16 returns characters 8 to 23 of the 32-character hash, its middle half; any other code
    /// returns all 32 characters.
    /// </summary>
    public string md5(string str, int code)
    {
        if (code == 16) //16位MD5加密
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper().Substring(8, 16);
        else//32位加密
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper();
    }
}
