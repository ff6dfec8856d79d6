/*
 * Prepares the fields for a payment form. It loads the merchant id and key of interface 7, takes
 * billNo and money from the query string, fixes the currency to CNY and points the return address
 * at /Pay/721k/Receive.aspx on this host. It signs those values plus the key with an upper-case
 * MD5 into v_md5info. The protected fields are then read by the page markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Pay_chinabank_Send : System.Web.UI.Page
{
    protected string v_amount;
    protected string v_moneytype;
    protected string v_md5info;
    protected string v_mid;
    protected string v_url;
    protected string v_oid;
    protected string v_rcvname;
    protected string v_rcvaddr;
    protected string v_rcvtel;
    protected string v_rcvpost;
    protected string v_rcvemail;
    protected string v_rcvmobile;
    protected string v_ordername;
    protected string v_orderaddr;
    protected string v_ordertel;
    protected string v_orderpost;
    protected string v_orderemail;
    protected string v_ordermobile;
    protected string remark1;
    protected string remark2;
    protected void Page_Load(object sender, EventArgs e)
    {
        this.ViewState["host"] = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;
        SystemModel.Sys.InterfaceModel interfaceEntity = new SystemModel.Sys.InterfaceModel();
        interfaceEntity.id = 7;
        DataSet dsinter = SystemBLL.Sys.InterfaceBLL.GetList(interfaceEntity);
        v_mid = dsinter.Tables["ds"].Rows[0]["customerID"].ToString().Trim();//商户号 
        String key = dsinter.Tables["ds"].Rows[0]["sKey"].ToString().Trim();//密钥
        v_url = this.ViewState["host"].ToString() + "/Pay/721k/Receive.aspx";
        // billNo and money are required query parameters, since Trim is called on them directly.
        v_oid = Request.QueryString["billNo"].Trim();
        v_amount = Request.QueryString["money"].Trim();
        // The signature concatenates amount, currency, order id, merchant id, return URL and key
        // with no separators. Changing any of these values afterwards would leave v_md5info not
        // matching them.
        v_moneytype = "CNY";

        //MD5拼凑串
        String WaitSign = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
        //MD5签名函数
        v_md5info = FormsAuthentication.HashPasswordForStoringInConfigFile(WaitSign, "md5").ToUpper();
        // Receiver and orderer details are sent empty.
        v_rcvname = "";
        v_rcvaddr = "";
        v_rcvtel = "";
        v_rcvpost = "";
        v_rcvemail = "";
        v_rcvmobile = "";
        v_ordername = "";
        v_orderaddr = "";
        v_ordertel = "";
        v_orderpost = "";
        v_orderemail = "";
        v_ordermobile = "";
        remark1 = "www.paysite.example";
        remark2 = "www.paysite.example";

    }
}
