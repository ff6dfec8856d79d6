/*
 * Sends a recharge request to a second bank gateway. It loads the merchant id and key from
 * interface record 14 and maps the query's payment choice to a channel code. It then redirects
 * with a signed query. The signed string contains an sp_key field that the sent query omits. It is
 * hashed with MD5 into 32 uppercase hex characters. No exception handling surrounds the page, so
 * an absent query value or interface row surfaces as an unhandled error.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Sys;
using SystemBLL.Order;
using SystemModel.Order;
using System.Security;
using System.Web.Security;
/// <summary>
/// 支付发送接口,把支付信息按照网关指定的参数签名后跳转至网关地址
/// </summary>
public partial class Pay_kb_bank_Send : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewState["host"] = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;
        SystemModel.Sys.InterfaceModel model = new SystemModel.Sys.InterfaceModel();
        model.id = 14;
        DataSet interDs = InterfaceBLL.GetList(model);
        //拿到商户号customerID
        string customerID = interDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();

        //拿到私钥
        string strKey = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

        //拿到请求的订单号，由游戏方产生
        string orderID = Request.QueryString["billNo"].Trim();

        //拿到支付方式
        string payType = "";
        // The channel codes mix numbers and letters. An unknown choice gives an empty sp_id that
        // is still signed and sent.
        switch (Request.QueryString["type"].Trim())
        {
            case "a"://工行储蓄卡
                payType = "347";
                break;
            case "b"://农行储蓄卡
                payType = "350";
                break;
            case "c"://中行储蓄卡
                payType = "346";
                break;
            case "d"://建行储蓄卡
                payType = "348";
                break;
            case "e"://深发展储蓄卡
                payType = "356";
                break;
            case "f"://招行储蓄卡
                payType = "349";
                break;
            case "g"://交行储蓄卡
                payType = "352";
                break;
            case "h"://南京银行
                payType = "NJCB";
                break;
            case "i"://光大银行储蓄卡
                payType = "358";
                break;
            case "j"://邮储银行储蓄卡
                payType = "351";
                break;
            case "k"://平安银行
                payType = "PAB";
                break;
            case "l"://渤海银行
                payType = "CBHB";
                break;
            case "m"://兴业银行
                payType = "361";
                break;
            case "n"://BEA
                payType = "BEA";
                break;
            case "o"://招行信用卡
                payType = "353";
                break;
            case "p"://兴业银行信用卡
                payType = "357";
                break;
            case "q"://光大银行信用卡
                payType = "359";
                break;
            case "r"://工行信用卡
                payType = "354";
                break;
            case "s"://广发信用卡
                payType = "355";
                break;
            case "t"://中信银行信用卡
                payType = "360";
                break;
            case "zfb":
                payType = "362";
                break;
            case "cft":
                payType = "993";
                break;
            default:
                payType = "";
                break;
        }

        //拿到充值的金额
        string payAmount = Request.QueryString["money"].Trim();

        //拿到返回的URL
        string returnURL = ViewState["host"].ToString() + "/Pay/721k/bank/Return.aspx";

        //通过EXTDATA传递参数
        string extData = "www.paysite.example";

        // The field order and the placement of sp_key define the hash. Moving any field or leaving
        // out sp_key yields a different signature from the same values.
        string preSign = "user_id=" + customerID +
            "&sp_id=" + payType + "&total_fee=" + payAmount + "&sp_billno=" + orderID + "&sp_key=" + strKey + "&sp_returnurl=" + returnURL + "&sp_extdata=" + extData;

        // With code 32, md5 returns the full 32-character uppercase hex digest.
        string strSign = md5(preSign, 32).ToUpper();

        //拼接处最后发送的url
        string reURL = "http://gate.kbpay.com/bank/index.asp?user_id=" + customerID +
            "&sp_id=" + payType + "&total_fee=" + payAmount + "&sp_billno=" + orderID + "&sp_returnurl=" + returnURL + "&sp_extdata=" + extData +
            "&sign=" + strSign;
        Response.Redirect(reURL);
    }
    /// <summary>
    /// 字符串MD5加密方法
    /// </summary>
    /// <param name="str"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public string md5(string str, int code)
    {
        // Code 16 returns the characters at indices 8 through 23 of the uppercase 32-character
        // digest. Any other code returns all 32 characters.
        if (code == 16) //16位MD5加密（取32位加密的9~25字符） 
        {
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper().Substring(8, 16);
        }
        else//32位加密
        {
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper();
        }
    }
}
