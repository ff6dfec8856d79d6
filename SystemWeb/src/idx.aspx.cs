/*
 * Prepares a bank payment for an existing order: it maps the bank code, reads the bill number and
 * amount from the query, builds the callback URL from the current host, and checks a short MD5
 * token plus the stored order price. If either check fails, or any parameter is missing or
 * malformed, billNo is cleared, which the existing comment ties to not showing the payment link.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using com.ralvatec;

public partial class Pay_RalvaTec_bank_idx : System.Web.UI.Page
{
    protected string billNo = "";
    protected string money = "";
    protected string returnUrl = "";
    protected string smUrl = "";
    protected string banktype = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            banktype = GetBank.GetRalvaTecBankType(Request.QueryString["banktype"].Trim());
            billNo = Request.QueryString["billNo"].Trim();//订单号
            money = Request.QueryString["money"].Trim();//金额
            string receiveUrl = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;

            returnUrl = receiveUrl + "/pay/Ralvatec/bank/Callback.aspx";//回调路径(返回地址)

            // The token is ten characters from index 5 of the lowercase MD5 of the bill number
            // followed by the amount; bill A1 with money 10 hashes the string A110.
            string tempOrder = Encrypt.MD5Encrypt(billNo + money).ToLower().Substring(5, 10);//加密订单号和金额
            // Both the token and the stored price must match; the price is compared as float
            // equality with the parsed amount.
            if (Request.QueryString["Order"].Trim() != tempOrder || SystemBLL.Order.OrderBLL.GetOrderPrice(billNo) != float.Parse(money))
            {
                Response.Write("<script>alert('订单金额不符！');location.href = '../../../Default.aspx';</script>");
                billNo = "";//不显示支付链接
            }
        }
        catch
        {
            Response.Write("<script>alert('参数错误！');location.href = '../../../Default.aspx';</script>");
            billNo = "";
        }
    }
}

/// <summary>
/// Maps a one-letter bank code to the gateway's bank-type identifier.
/// </summary>
public class GetBank
{
    public static string GetRalvaTecBankType(string code)
    {
        string strBankType = "";
        switch (code)
        {
            case "a":
                strBankType = "ICBC-NET-B2C"; //工行
                break;
            case "b":
                strBankType = "CMBCHINA-NET-B2C"; //招行
                break;
            case "c":
                strBankType = "ABC-NET-B2C"; //农行
                break;
            case "d":
                strBankType = "CCB-NET-B2C"; //建行
                break;
            case "e":
                strBankType = "BCCB-NET-B2C"; //北京市商业银行
                break;
            case "f":
                strBankType = "BOCO-NET-B2C"; //交行
                break;
            case "g":
                strBankType = "CIB-NET-B2C"; //兴业 
                break;
            case "h":
                strBankType = "NJCB-NET-B2C"; //南京市商业银行
                break;
            case "i":
                strBankType = "CMBC-NET-B2C"; //民生银行
                break;
            case "j":
                strBankType = "CEB-NET-B2C"; //光大银行
                break;
            case "k":
                strBankType = "PINGANBANK-NET"; //平安银行
                break;
            case "l":
                strBankType = "CBHB-NET-B2C"; //渤海银行
                break;
            case "m":
                strBankType = "HXB-NET-B2C"; //华夏银行
                break;
            case "n":
                strBankType = "HKBEA-NET-B2C"; //东亚银行
                break;
            case "o":
                strBankType = "ECITIC-NET-B2C"; //中信银行
                break;
            case "p":
                strBankType = "SDB-NET-B2C"; //深圳发展银行
                break;
            case "q":
                strBankType = "SPDB-NET-B2C"; //上海浦东发展
                break;
            case "r":
                strBankType = "POST-NET-B2C"; //邮政储蓄银行
                break;
            // Any unlisted code, including an empty one, falls back to this value.
            default:
                strBankType = "BOC-NET-B2C"; //中行
                break;
        }
        return strBankType;
    }
}
