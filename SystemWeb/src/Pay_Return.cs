/*
 * Handles an AliPay notification for interface 6 with two checks. It asks the gateway's
 * notify_verify service, using the partner id and notify_id, whether the notification is genuine.
 * It also recomputes the MD5 signature over the sorted query parameters plus the key. Only when
 * both checks pass and TRADE_STATUS shows finished or success does it compare the paid total with
 * the order price and, under a shared lock, mark the order paid and call SendYb.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Specialized;
using System.Text;
using System.Security.Cryptography;
using Gateway;
public partial class Pay_Return : System.Web.UI.Page
{
    protected HtmlForm form1;
    private static object thisLock = new Object(); 
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemModel.Sys.InterfaceModel inter = new SystemModel.Sys.InterfaceModel();
        inter.id = 6;
        DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(inter);
        //通知验证
        String host = "https://www.alipay.com/cooperate/gateway.do?service=notify_verify";
        //初始化字符串
        String key = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        String partner = dsinter.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        String check_input_charset = "gb2312";//字符集
        host = host + "&partner=" + partner;

        String notify_id = Request.QueryString["notify_id"];
        host += "&notify_id=" + notify_id;
        // responseTxt must be exactly "true" for the notification to be accepted below.
        string responseTxt = AliPay.Get_Http(host, 120000);

        NameValueCollection coll = Request.QueryString;
        String[] requestarr = coll.AllKeys;
        // The keys are sorted so the string follows the order the signature was built in.
        String[] Sortedstr = AliPay.BubbleSort(requestarr);
        StringBuilder prestr = new StringBuilder();
        for (int i = 0; i < Sortedstr.Length; i++)
        {
            // Empty values and the sign and sign_type parameters are left out of the signed
            // string.
            if (Request.QueryString[Sortedstr[i]] != "" && Sortedstr[i] != "sign" && Sortedstr[i] != "sign_type")
            {
                // No "&" follows the last sorted key, and the key is then appended with no
                // separator: "a=1&b=2" plus the key.
                if (i == Sortedstr.Length - 1)
                {
                    prestr.Append(Sortedstr[i] + "=" + Request.QueryString[Sortedstr[i]]);
                }
                else
                {
                    prestr.Append(Sortedstr[i] + "=" + Request.QueryString[Sortedstr[i]] + "&");
                }
            }
        }
        prestr.Append(key);
        // The MD5 is computed over gb2312 bytes and compared case-sensitively with sign.
        string mysign = AliPay.GetMD5(prestr.ToString(), check_input_charset);
        string sign = Request.QueryString["sign"];

        if (mysign == sign && responseTxt == "true")
        {
            String out_trade_no = Request.QueryString["out_trade_no"];
            String total_fee = Request.QueryString["total_fee"];

            // The status is read under the name TRADE_STATUS. Any other status writes a failure
            // and Response.End stops the request.
            String trade_status = Request.QueryString["TRADE_STATUS"]; 
            if (trade_status != "TRADE_FINISHED" && trade_status != "TRADE_SUCCESS")
            {
                Response.Write("支付失败");
                Response.End();
            }
            // Overpayment passes: with a price of 30, total_fee "30.00" or "31" succeeds.
            if (SystemBLL.Order.OrderBLL.GetOrderPrice(out_trade_no) <= float.Parse(total_fee))
            {
                lock (thisLock)
                {
                    if (SystemBLL.Order.OrderBLL.CheckStatus(out_trade_no))
                    {
                        int updatedRows = OrderState.OrderUpdateState(out_trade_no);
                        SensYb ybSender = new SensYb();
                        ybSender.SendYb(out_trade_no, CBType.Pt);
                    }
                }
                Response.Write("支付成功!,请到指定NPC领取元宝<br>订单号:" + out_trade_no + "<br>支付金额:" + total_fee + "<br><BR>");
            }
            else
            {
                Response.Write("支付失败,原因：提交金额与支付金额不符！");
            }

        }
        else
        {
            Response.Write("支付失败");
        }
    }
}
