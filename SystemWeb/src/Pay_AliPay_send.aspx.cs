/*
 * Sends the shopper to the Alipay gateway to pay a bill. The seller account, key and partner ID
 * come from payment-interface record 6, and the bill number and amount come from the query string.
 * The same parameter values are signed through AliPay.CreatUrl and then written as hidden fields
 * of a form that a script submits at once. Because of this, the signed set and the posted fields
 * have to match.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Gateway;

public partial class Pay_AliPay_send : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The redirect form is built only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            sendAlipay();
        }
    }

    private void sendAlipay()
    {
        // Kept in ViewState so the notify and return URLs below share one host; port 80 drops the
        // port and forces http.
        ViewState["host"] = (Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority);

        //支付类型
        string payment_type = "create_direct_pay_by_user";

        SystemModel.Sys.InterfaceModel model = new SystemModel.Sys.InterfaceModel();
        model.id = 6;

        DataSet dsPay = SystemBLL.Sys.InterfaceBLL.GetList(model);
        //收款支付宝账号
        string seller_email = dsPay.Tables["ds"].Rows[0]["userName"].ToString().Trim();
        //签名方式 
        string sign_type = "MD5";
        //安全校验码
        string key = dsPay.Tables["ds"].Rows[0]["sKey"].ToString().Trim(); 
        //合作身份者ID，以2088开头的16位纯数字
        string partner = dsPay.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        //字符编码格式 目前支持 gbk 或 utf-8
        string _input_charset = "gb2312";
        //即时支付
        string show_url = "http://www.alipay.com/";
        //商户订单号 
        string out_trade_no = Request.QueryString["billNo"].Trim();
                            
        //商品订单名称
        string subject =  "GamePay";
        //商品描述
        string body = "GamePay";
        //商品价格
        string total_fee = Request.QueryString["money"].Trim();
        //服务器异步通知页面路径 需http://格式的完整路径，不能加?id=123这类自定义参数
        string notify_url = ViewState["host"].ToString() + "/Pay/721k/Notify.aspx";
        //页面跳转同步通知页面路径 需http://格式的完整路径，不能加?id=123这类自定义参数，不能写成http://localhost/
        string return_url = ViewState["host"].ToString() + "/Pay/721k/Return.aspx";

        //获取url参数
        
        string[] strParam = new string[]{
            "service=" + payment_type,
            "partner=" + partner,
            "seller_email=" + seller_email,
            "out_trade_no=" + out_trade_no,
            "subject=" + subject,
            "body=" + body,
            "total_fee=" + total_fee,
            "show_url=" + show_url,
            "payment_type=1",
            "notify_url=" + notify_url,
            "return_url=" + return_url,
            };


        // The returned value is posted as the sign field. It is computed from exactly the entries
        // in strParam together with the charset, sign type and key.
        string sign = AliPay.CreatUrl(strParam, _input_charset, sign_type, key);


        Response.Write("<form name='alipaysubmit' method='post' action='https://www.alipay.com/cooperate/gateway.do?'>");

        WriteHidden("service", payment_type);
        WriteHidden("partner", partner);
        WriteHidden("seller_email", seller_email);
        WriteHidden("out_trade_no", out_trade_no);
        WriteHidden("subject", subject);
        WriteHidden("body", body);
        WriteHidden("total_fee", total_fee);
        WriteHidden("show_url", show_url);
        WriteHidden("return_url", return_url);
        WriteHidden("notify_url", notify_url);
        // Written directly with the literal 1, which matches the "payment_type=1" entry that was
        // signed.
        Response.Write("<input type='hidden' name='payment_type' value=1>");
        WriteHidden("sign", sign);
        WriteHidden("sign_type", sign_type);

        Response.Write("</form>");
        Response.Write("<script>");
        // The script submits the form as soon as the page loads, so the shopper moves straight on
        // to the gateway.
        Response.Write("document.alipaysubmit.submit()");
        Response.Write("</script>");

    }

    /// <summary>
    /// Only the value is attribute-encoded; the name is written as given, so callers pass fixed
    /// literal names.
    /// </summary>
    private void WriteHidden(string name, string value)
    {
        Response.Write("<input type='hidden' name='" + name + "' value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\">");
    }
}
