/*
 * Starts a payment. On first load it reads billNo and money, recomputes a short MD5 token from
 * them, and requires that token to equal the Order parameter and the stored order price to equal
 * money. It then loads the merchant id and key from pay list record 16 and fills an Md5Pay
 * request. That request carries the amount times 100, the bill number, today's date, a return URL
 * on this host and the client IP. Finally it redirects to the URL that GetPayUrl builds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Pay_TenPay_md5_pay : System.Web.UI.Page
{
    protected string billNo = "";
    protected string money = "";
    protected string returnUrl = "";
    protected string smUrl = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string orderSign;
            ////订单号
            try
            {
                billNo = Request.QueryString["billNo"].Trim();
                ////充值金额
                money = Request.QueryString["money"].Trim();

                // The token is characters 5 to 14 of the lowercase MD5 of billNo followed by
                // money. For example, billNo A1 and money 10 hash the text A110.
                orderSign = Encrypt.MD5Encrypt(billNo + money).ToLower().Substring(5, 10);//md5校验

                // A missing parameter throws from Trim, and bad money throws from float.Parse.
                // Both land in the catch below.
                if (Request.QueryString["Order"].Trim() != orderSign || SystemBLL.Order.OrderBLL.GetOrderPrice(billNo) != float.Parse(money))
                {
                    Response.Write("<script>alert('订单金额不符！');location.href = '../../../Default.aspx';</script>");
                    return;
                }
            }
            catch
            {
                Response.Write("<script>alert('参数错误！');location.href = '../../../Default.aspx';</script>");
                return;
            }

            //1.买家id 查询
            SystemModel.Game.PayListModel payList = new SystemModel.Game.PayListModel();
            payList.id = 16;//16财付通
            //通讯ID和Key
            System.Data.DataSet binfo = SystemBLL.Game.PayListDLL.GetCardKEY(payList);

            Md5Pay md5pay = new Md5Pay();
            md5pay.Bargainor_id = binfo.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
            md5pay.Key = binfo.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

            md5pay.Desc = "GamePay";
            // Multiplies the amount by 100 and parses the result as a long. For example, money
            // 12.5 becomes 1250.
            md5pay.Total_fee =long.Parse( (float.Parse(money) * 100).ToString());
            md5pay.Sp_billno = billNo;
            md5pay.Date = DateTime.Now.ToString("yyyyMMdd");
            md5pay.Attach = "tenpay";
            md5pay.Purchaser_id = "GamePay";

            string siteUrl = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;
            md5pay.Return_url = siteUrl + "/Pay/721k/payresult.aspx";
            md5pay.Transaction_id = billNo;

            md5pay.Spbill_create_ip = this.Page.Request.UserHostAddress; 
            string payUrl = ""; 
            // When GetPayUrl returns false nothing is written and the page renders its markup.
            if (md5pay.GetPayUrl(out payUrl))
            {
                Response.Redirect(payUrl);
            }
        }
    }
}
