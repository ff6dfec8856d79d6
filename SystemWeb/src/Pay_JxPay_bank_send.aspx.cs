/*
 * Fills and signs the fields of a bank payment request for the gateway at payurl. The merchant ID
 * and key come from payment-interface record 10, the bill number and amount come from the query
 * string, and the date comes from the server clock. The protected fields can be read by the page
 * markup, which derives from this class; this code only sets them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Pay_JxPay_bank_send : System.Web.UI.Page
{
    protected string version_id;	//交易协议版本
    protected string merchant_id;	//商户号
    protected string order_date; 	//订单日期
    protected string order_id;		//订单流水号
    protected string amount;	    	//订单金额
    protected string currency;		//币种
    protected string returl;		//返回商户URL
    protected string pm_id;		//银行代码
    protected string pc_id;//信用卡支付方式：借记卡或信用卡
    protected string order_pdesc;//订单描述
    protected string user_name;//消费者姓名
    protected string user_phone;//消费者电话
    protected string user_mobile;//消费者手机
    protected string user_email;//消费者email
    protected string order_pname;//商品名称
    protected string verifystring;//签名值
    protected string notify_url;//异步通知URL
    /// <summary>
    /// 玖厘支付地址
    /// </summary>
    protected string payurl = "https://pay.19pay.com/page/bussOrder.do";

    /// <summary>
    /// Runs on every request, postbacks included. Any exception ends the response with an error
    /// text, for example a missing billNo or money parameter or no row for record 10.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            //生成地址
            ViewState["host"] = (Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority);

            SystemModel.Sys.InterfaceModel model = new SystemModel.Sys.InterfaceModel();
            model.id = 10;//玖厘支付
            DataSet ds = SystemBLL.Sys.InterfaceBLL.GetList(model);

            merchant_id = ds.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
            string merchant_key = ds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

            DateTime dtNow = DateTime.Now;
            // The server's local date, written as eight digits in year, month, day order.
            order_date = dtNow.ToString("yyyyMMdd");
            version_id = "2.00";
            order_id = Request.QueryString["billNo"].Trim();
            amount = Request.QueryString["money"].Trim();
            currency = "RMB";
            returl = ViewState["host"].ToString() + "/Pay/721k/bank/Callback.aspx";
            notify_url = ViewState["host"].ToString() + "/Pay/721k/bank/notify.aspx";
            pm_id = "BC";
            // Empty values such as pc_id still appear in the signed string as a bare "&pc_id=".
            pc_id = "";
            order_pdesc = "www.shop.example";
            user_name = "www.shop.example";
            user_phone = "";
            user_mobile = "";
            user_email = "";
            order_pname = "GamePay";

            //拼接md5.
            String SignStr = "version_id="
                + version_id
                + "&merchant_id="
                + merchant_id
                + "&order_date=" + order_date
                + "&order_id=" + order_id
                + "&amount=" + amount
                + "&currency=" + currency
                + "&returl=" + returl
                + "&pm_id=" + pm_id
                + "&pc_id=" + pc_id
                + "&merchant_key=" + merchant_key;
            // The MD5 hex digest is lowercased. Only the fields in SignStr are signed, in that
            // order and ending with the merchant key; notify_url, the descriptions and the user
            // fields are not.
            verifystring = FormsAuthentication.HashPasswordForStoringInConfigFile(SignStr, "md5").ToLower();
        }
        catch
        {
            Response.Write("参数错误");
            Response.End();
        }
    }
}
