/*
 * Starts a payment at an outside gateway by redirecting the browser there. It reads the merchant
 * ID and key from interface record 2 and takes the order number and amount from the query. It maps
 * the short channel name to the gateway's channel code, signs the fields, and redirects with them
 * plus a callback URL under /Pay/cardla/Receive.aspx on this host. Nothing is rendered.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Template;
using SystemBLL.Template;

public partial class Pay_cardla_send : System.Web.UI.Page
{
    private string type = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.ViewState["host"] = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;

        SystemModel.Sys.InterfaceModel interModel = new SystemModel.Sys.InterfaceModel();
        interModel.id = 2;
        DataSet interDs = SystemBLL.Sys.InterfaceBLL.GetList(interModel);
        // Interface record 2 must exist, otherwise Rows[0] throws.
        string customerid = interDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();   //客户ID
        string key = interDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();   //秘钥

        string ordernumber = Request.QueryString["billNo"];     //订单号
        string ordermoney = Request.QueryString["money"];       //订单金额

        string noticeUrl = this.ViewState["host"].ToString() + "/Pay/cardla/Receive.aspx";       //充值成功后回调地址       
        string mark = "sampleuser";        //订单备注
        string url = System.Configuration.ConfigurationManager.AppSettings["kalaUrl"]; //卡拉url



        //银行卡类型：icbc-工商银行，zsb-招商银行，abc-农业银行，ccb-建设银行，bjb-北京银行，boco-交通银行，cib-兴业银行，njcb-南京银行，msb-民生银行，ceb-光大银行，pab-平安银行，cbhb-渤海银行，hxb-华夏银行，hkbea-东亚银行，ecitic-中信银行，sdb-深发银行，spdb-浦发银行，post-中国邮政，boc-中国银行，gdb-广发银行
        //992：支付宝
        //993：财付通
        switch (Request.QueryString["type"])
        {
            // Letters a to t map to the channel codes listed in the comment above, and "zfb" and
            // "cft" map to 992 and 993. Any other or missing type sends an empty channel code,
            // which still goes into the signature.
            case "a":
                type = "icbc"; break;
            case "b":
                type = "zsb"; break;
            case "c":
                type = "abc"; break;
            case "d":
                type = "ccb"; break;
            case "e":
                type = "bjb"; break;
            case "f":
                type = "boco"; break;
            case "g":
                type = "cib"; break;
            case "h":
                type = "njcb"; break;
            case "i":
                type = "msb"; break;
            case "j":
                type = "ceb"; break;
            case "k":
                type = "pab"; break;
            case "l":
                type = "cbhb"; break;
            case "m":
                type = "hxb"; break;
            case "n":
                type = "hkbea"; break;
            case "o":
                type = "ecitic"; break;
            case "p":
                type = "sdb"; break;
            case "q":
                type = "spdb"; break;
            case "r":
                type = "post"; break;
            case "s":
                type = "boc"; break;
            case "t":
                type = "gdb"; break;
            case "zfb":
                type = "992"; break;
            case "cft":
                type = "993"; break;
            default:
                type = "";
                break;
        }


        // The signed text uses the raw query strings, so the URL must carry identical values; "10"
        // and "10.00" sign differently.
        string sign = Encrypt.MD5Encrypt("customerid=" + customerid + "&ordernumber=" + ordernumber + "&cardno=" + type + "&ordermoney=" + ordermoney + "&key=" + key); //加密说明：在通讯过程中，为了防止数据出错或者被恶意串改，客户需要将传入的参数 都 按照先后顺序加密。 加密方式是：将 customerid （客户提供的参数）、ordernumber（客户提供的参数）、cardno（客户提供的参数）、ordermoney（客户提供的参数） 、 key （每个客户都有自己的一个唯一的key）然后按照先后顺序把参数拼凑到一起 组成一个总字符串。

        //点卡接口
        string pcUrl = string.Format("{0}?customerid={1}&orderNumber={2}&ordermoney={3}&cardNo={4}&noticeUrl={5}&Mark={6}&sign={7}&reMarks={8}",
                    url, customerid, ordernumber, ordermoney, type, noticeUrl, mark, sign, mark);

        // Redirect ends this request and sends the browser to the gateway.
        Response.Redirect(pcUrl);
    }
}
