/*
 * Builds a signed redirect to an external bank-payment gateway. It reads the merchant id and key
 * from interface record 12 and takes the order number, amount and payment choice from the query
 * string. It maps the choice to the gateway's channel code and appends an MD5 signature of the
 * query text followed by the key. Failures inside the try, such as an absent query value or an
 * empty interface table, are answered with an error text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.Sys;

public partial class Pay_Eka_Send : System.Web.UI.Page
{
    /// <summary>
    /// These fields are filled in Page_Load and joined in a fixed order into the signed query text.
    /// </summary>
    private string parter = "";
    private string type = "";
    private string orderid = "";
    private string value = "";
    private string callbackurl = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {
            ViewState["host"] = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;

            SystemModel.Sys.InterfaceModel model = new SystemModel.Sys.InterfaceModel();
            model.id = 12;
            DataSet interDs = InterfaceBLL.GetList(model);

            #region 拿到支付接口信息

            //拿到商户号 parter
            parter = interDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();

            //拿到私钥
            string strKey = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
            #endregion

            #region 拿到发送数据包
            //拿到返回的URL
            callbackurl = ViewState["host"].ToString() + "/Pay/Eka/Callback.aspx";
          
            //拿到请求的订单号，由游戏方产生
            orderid = Request.QueryString["billNo"].Trim();

            // The amount is passed to the gateway exactly as given, with no numeric check.
            value = Request.QueryString["money"].Trim();

            //拿到支付方式
            switch (Request.QueryString["type"].Trim())
            {
                case "a"://农行储蓄卡
                    type = "967";
                    break;
                case "b"://工行储蓄卡
                    type = "970";
                    break;
                case "c"://中行储蓄卡
                    type = "964";
                    break;
                case "d"://建行储蓄卡
                    type = "965";
                    break;
                case "e"://深发展储蓄卡
                    type = "989";
                    break;
                case "f"://深发展借记卡
                    type = "981";
                    break;
                case "g"://交行储蓄卡
                    type = "972";
                    break;
                case "h"://华夏银行借记卡
                    type = "979";
                    break;
                case "i"://光大银行储蓄卡
                    type = "980";
                    break;
                case "j"://邮储银行储蓄卡
                    type = "986";
                    break;
                case "k"://平安银行储蓄卡
                    type = "978";
                    break;
                case "l"://渤海银行储蓄卡
                    type = "988";
                    break;
                case "m"://兴业银行借记卡
                    type = "982";
                    break;
                case "n"://华夏银行储蓄卡
                    type = "987";
                    break;
                case "o"://招行信用卡
                    type = "962";
                    break;
                case "p"://兴业银行信用卡
                    type = "974";
                    break;
                case "q"://光大银行信用卡
                    type = "977";
                    break;
                case "r"://工行信用卡
                    type = "971";
                    break;
                case "s"://广发信用卡
                    type = "963";
                    break;
                case "t"://中信银行信用卡
                    type = "985";
                    break;
                case "zfb":
                    type = "992";
                    break;
                case "cft":
                    type = "993";
                    break;
                // An unknown choice leaves type empty, and the request is still signed and
                // redirected with that empty value.
                default:
                    type = "";
                    break;
            }

            #endregion
            // The signature covers this exact text with the key appended right after callbackurl.
            // string.Format does not URL-encode, so the signed text and the sent query text are
            // the same characters.
            string source = "parter={0}&type={1}&value={2}&orderid={3}&callbackurl={4}";
            string rawInfo = string.Format(source, parter, type, value, orderid, callbackurl);

            //生成到网关的URL，签名时在拿到的信息后加上私钥
            string url = string.Format("http://port.ekapay.cc/chargebank.aspx?{0}&sign={1}", rawInfo,
                FormsAuthentication.HashPasswordForStoringInConfigFile(rawInfo + strKey, "MD5").ToLower());
            Response.Redirect(url);
        }
        catch
        {
            Response.Write("参数错误！");
            Response.End();
        }
    }


}
