/*
 * Handles the prepaid-card top-up step of a game payment. On first load it reads the PayModel in
 * Session["PayInfo"], shows the game, exchange rate, bonus and pay type, and fills the face-value
 * list from the pay type's pipe-separated money list. On submit it checks the form, creates an
 * order number, writes the order through AddOrder, then picks a gateway routine from the interface
 * record's pType. Each routine builds an MD5-signed request from stored merchant credentials, the
 * face value and the card number and password. It sends the request directly, or for
 * SendRalvatecCard through an auto-posting browser form; the direct paths store a
 * PayStateInfoModel in Session["PayState"] and redirect to Result.aspx with the order number. The
 * lookup methods turn a pay type id and a face value into per-gateway card codes, and the private
 * string fields carry values from the Send methods to the Submit methods within one request.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel.Sys;
using SystemBLL.Sys;
using System.Xml;
using com.utils.comm;
using SystemBLL.Game;
using SystemModel.Game;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Text;
using SystemModel.Order;
using SystemModel.Pay;
using SystemModel.User;
using SystemModel.Agent;
using SystemBLL.User;
using SystemBLL.Agent;
using SystemBLL.Order;

public partial class Pay_Cz : System.Web.UI.Page
{
    /// <summary>
    /// Per-request working values. SendCard, SendKlPay and Sendsywyqs fill them from the interface
    /// record and the form, and SubmitCard and SubmitKlCard then read them, so a Submit method must
    /// run after its Send method. ASP.NET builds a new page object for each request, so nothing
    /// here survives from the first load to the postback.
    /// </summary>
    string customerID = "";
    string key = "";
    /// <summary>
    /// Set only in btnSubmit_Click, before AddOrder and the gateway call, so the stored order, the
    /// signed request and the result redirect all carry the same number.
    /// </summary>
    string billNo = "";
    string billMoney = "";
    string cardType = "";
    string cardMoney = "";
    string cardNum = "";
    string cardPass = "";
    /// <summary>
    /// Notification address. SendCard gets it from InterfaceType and puts it inside the signed
    /// string, so it must be set before the signature is built.
    /// </summary>
    string returnUrl = "";
    string remark = "";
    string mark = "";
    string sign = "";
    /// <summary>
    /// Gateway address for SubmitCard, set by InterfaceType. SubmitKlCard overwrites it with its
    /// own address just before posting.
    /// </summary>
    string postAddress = "";
    /// <summary>
    /// Protected so the generated page class can read it. It is filled only on the first load, so
    /// during a postback it is back to its empty default.
    /// </summary>
    protected string siteName = "";
    protected string siteUrl = "";
    
    /// <summary>
    /// Only the first request does the setup. A postback relies on ViewState to bring back the
    /// saved host value and the label and drop-down contents, which the submit path reads.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Builds the site root used later for callback URLs. Port 80 gives http plus the bare
            // host; any other port keeps the request's own scheme plus host and port, so a request
            // on port 8080 keeps the ":8080". It is kept in ViewState because the submit handler
            // runs on a postback, where this block is skipped.
            ViewState["host"] = Request.Url.Port == 80 ? ("http://" + Request.Url.Host) : (Request.Url.Scheme + "://" + Request.Url.Authority);
           
            // InitData may write an alert-and-redirect script without stopping the request, so the
            // site name and URL below are still loaded afterwards.
            InitData();
            GetSiteName();
            GetSiteUrl();
        }
    }

    /// <summary>
    /// 获得平台名称信息
    /// </summary>
    private void GetSiteName()
    {
        siteName = SysBLL.getSiteName();
    }

    /// <summary>
    /// 获得平台网站地址
    /// </summary>
    private void GetSiteUrl()
    {
        siteUrl = SysBLL.getSiteURL();
    }

    /// <summary>
    /// 加载系统信息
    /// </summary>
    private void InitData()
    {
        // Any failure in this block ends in the catch below, which clears the session and sends
        // the browser to the home page. Examples are a missing PayInfo (casting null succeeds,
        // then reading gameUserName throws), a game with no row, or a pay type with no row.
        try
        {
            PayModel payModel = (PayModel)Session["PayInfo"];
            labGameUserName.Text = payModel.gameUserName;

            // GetPayGameInfo must return a table named "ds" with at least one row; Rows[0] throws
            // otherwise and the outer catch handles it.
            DataSet gameDs = PayBLL.GetPayGameInfo(payModel);
            labGameName.Text = gameDs.Tables["ds"].Rows[0]["gameName"].ToString();


            // yuanbao is shown as the per-yuan rate. AddOrder later multiplies the same column by
            // the chosen face value.
            labYuanbao.Text = "一元人民币= " + gameDs.Tables["ds"].Rows[0]["yuanbao"].ToString() + "元宝";
            // The bonus is optional. An empty value shows nothing, and a missing column throws
            // here but also shows nothing, without aborting the outer block.
            try
            {
                labJiangli.Text = gameDs.Tables["ds"].Rows[0]["jiangli"].ToString() != "" ? ("额外奖励：" + gameDs.Tables["ds"].Rows[0]["jiangli"].ToString() + "%元宝") : "";
            }
            catch
            {
                labJiangli.Text = "";
            }
            // The pay type record supplies the display name and the list of allowed face values.
            PayListModel payListModel = new PayListModel();
            payListModel.id = payModel.payType;
            DataSet payTypeDs = PayListDLL.GetPayTypeInfo(payListModel);
            labPayType.Text = payTypeDs.Tables["ds"].Rows[0]["pname"].ToString();
            string moneyList = payTypeDs.Tables["ds"].Rows[0]["moneyList"].ToString();
            // The money list is pipe-separated, so "10|30|50" becomes three drop-down items whose
            // text and value are both the number.
            string[] moneys = moneyList.Split('|');
            dropMoney.DataSource = moneys;
            dropMoney.DataBind();
            // The placeholder goes in at index 0 with value "0", which is the value
            // btnSubmit_Click treats as no amount chosen.
            dropMoney.Items.Insert(0, (new ListItem("---请选择金额---", "0")));
            // qq is copied only when it has text. AddOrder later stores labQQ's text as the
            // order's qq field.
            if (payModel.qq.Length > 0)
            {
                labQQ.Text = payModel.qq.Trim();
            }
        }
        catch
        {
            // With PayInfo cleared, reloading this page fails the same way and ends in this catch
            // again.
            Session["PayInfo"] = null;
            // The alert and the redirect run in the browser from the written script. The server
            // keeps going and still renders the page.
            Response.Write("<script>alert('参数错误！');location.href = '../Default.aspx';</script>");
        }
    }

    /// <summary>
    /// Order of work: validate, create the order number, write the order, then dispatch to a
    /// gateway. billNo must exist before AddOrder, and the order is written before any gateway sees
    /// the card. Because AddOrder rethrows, a failed insert stops the request before anything is
    /// sent.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Each check writes an alert script and returns. The page then renders normally and keeps
        // the values already entered.
        if (dropMoney.SelectedItem.Value == "0")
        {
            Response.Write("<script>alert('请选择金额！');</script>");
            return;
        }
        if (txtCardNo.Text.Trim() == "")
        {
            Response.Write("<script>alert('卡号不能为空！');</script>");
            return;
        }
        if (txtPass.Text.Trim() == "")
        {
            Response.Write("<script>alert('密码不能为空！');</script>");
            return;
        }
        // Order.GetCardBillno supplies the number shared by the stored order, the signed gateway
        // request and the Result.aspx redirect.
        billNo = Order.GetCardBillno();
        int i = AddOrder();
        PayModel payModel = (PayModel)Session["PayInfo"];
        PayListModel payListModel = new PayListModel();
        payListModel.id = payModel.payType;
        // The interface row for this pay type decides which Send method handles the card. Its
        // pType is trimmed and matched exactly, including case.
        DataSet interfaceDs = PayListDLL.GetInterfaceInfo(payListModel);
        //判断该游戏的支付方式属于明华ian或是易宝
        string providerType = interfaceDs.Tables["ds"].Rows[0]["pType"].ToString().Trim();
        // Each branch reads the session, the interface data and the form again on its own; only
        // billNo is passed on through the field.
        switch (providerType)
        {
            case "51Card": //明华接口
                SendCard();
                break;
            case "ralvaTec"://易宝接口
                SendRalvatecCard();
                break;
            case "15173": //721k接口
                Sendsywyqs();
                break;
            case "jxpaycard": //一代聚新
                SendJxPayCard();
                break;
            case "ykpay":
                SendYkPay();
                break;
            case "kuaibao":
                sendKb();
                break;
            case "70card":
                SendQl();
                break;
            case "cardla":
                SendKlPay();
                break;
            // An empty or unknown pType writes a message and ends the response. The order row
            // written by AddOrder above stays as it is.
            default:
                Response.Write("未设置或者设置错误，请联系平台管理员设置");
                Response.End();
                break;
        }
    }

    /// <summary>
    /// 卡拉在线
    /// </summary>
    private void SendKlPay()
    {
        // Fills the shared fields from the pay type's card key row and the form, signs them, then
        // hands off to SubmitKlCard.
        PayModel payModel = (PayModel)Session["PayInfo"];
        PayListModel payListModel = new PayListModel();
        payListModel.id = payModel.payType;
        // GetCardKEY must return a "ds" table whose first row holds customerID, sKey and network.
        // This method has no catch, so a missing row throws out of the click handler.
        DataSet interfaceDs = PayListDLL.GetCardKEY(payListModel);
        customerID = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        billMoney = dropMoney.SelectedValue.Trim();
        key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        cardType = interfaceDs.Tables["ds"].Rows[0]["network"].ToString().Trim();
        // Keeps only the first two characters of the table code. Pay type 2 with face value "10"
        // gives "sh10", stored as "sh"; an unlisted pair gives "00". Every code klMoneyType can
        // return has at least two characters, so Substring does not throw here.
        cardMoney = klMoneyType(payModel.payType, dropMoney.SelectedValue.Trim()).Substring(0, 2);
        cardNum = txtCardNo.Text.Trim();
        cardPass = txtPass.Text.Trim();
        // Callback page built from the host saved in ViewState on the first load.
        returnUrl = ViewState["host"].ToString() + "/Pay/cardla/Receive.aspx";
        remark = "paycenter";
        mark = "paycenter";
        // Signature source: customer, order number, card type, card number, card password, amount
        // and key, as name=value pairs in this fixed order with raw values, not URL-encoded. The
        // uppercase MD5 hex of this string becomes sign.
        string signValue = "customerid=" + customerID + "&ordernumber=" + billNo + "&cardno=" + cardType + "&cardnum=" + cardNum + "&cardpass=" + cardPass + "&ordermoney=" + billMoney + "&key=" + key;
        sign = Encrypt.MD5Encrypt(signValue).ToUpper();
        // SubmitKlCard reads the fields set above, so it has to be the last step here.
        SubmitKlCard();
    }
    /// <summary>
    /// Posts the card as a form to the gateway, reads the plain-text reply and records the outcome
    /// for the result page.
    /// </summary>
    private void SubmitKlCard()
    {
        try
        {
            string zeroPad = "0000";
            // Face-value code: the card type followed by the amount, left-padded with zeros to
            // three digits. With billMoney "5" the pad is zeroPad.Substring(0, 2) = "00", giving
            // the type plus "005"; "50" gives the type plus "050"; "100" gets no pad. For "1000",
            // 3 - 4 is negative, Math.Max clamps it to 0, and the type is followed by "1000".
            string faceno = cardType + zeroPad.Substring(0, Math.Max(0, 3 - billMoney.Length)) + billMoney;
            postAddress = "http://Gate.cardla.net/service/gateway.aspx";
            // UploadValues sends the collection as an application/x-www-form-urlencoded POST and
            // returns the raw response body as bytes.
            WebClient client = new WebClient();
            NameValueCollection data = new NameValueCollection();
            data.Add("customerid", customerID);
            data.Add("orderNumber", billNo);
            data.Add("ordermoney", billMoney);
            data.Add("cardno", cardType);//卡类型
            data.Add("faceno", faceno);//卡面额代码
            data.Add("cardNum", cardNum);
            data.Add("cardPass", cardPass);
            data.Add("noticeUrl", returnUrl);
            data.Add("reMarks", remark);
            data.Add("Mark", mark);
            data.Add("sign", sign);
            
            byte[] responseArray = client.UploadValues(postAddress, "POST", data);
            // The reply bytes are decoded with the server's default code page.
            string receiveMsg = Encoding.Default.GetString(responseArray);
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            // The reply is split on '$' and only the first piece is checked, so a reply starting
            // "OK$" counts as accepted. Any other reply is stored whole, as both the state and the
            // error message.
            if (receiveMsg.Split('$')[0] == "OK") //成功返回 OK$订单号
            {
                payStateInfo.state = "1";
            }
            else
            {
                payStateInfo.state = receiveMsg;
                payStateInfo.errmsg = receiveMsg;
            }
            // The game name, user name, price, card number and password are copied from the page
            // controls the same way on every direct gateway path.
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            // decimal.Parse of the selected value; a value that is not a plain number throws here
            // and ends in the catch.
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            Session["PayState"] = payStateInfo;
            // Only the order number goes into the query string; the outcome and card details reach
            // the result page through Session["PayState"].
            Response.Redirect("Result.aspx?OrderNo=" + billNo);
        }
        catch (Exception ex)
        {
            // Network errors, a bad amount and any other exception end here, with the exception
            // text added to the message.
            Response.Write("提交失败，请联系接口商！" + ex.Message);
            return;
        }
    }

    /// <summary>
    /// Two-level lookup: the outer switch is on the pay type id, the inner switch on the face value
    /// as text. Any pair not listed, including an unknown pay type, returns "00". Values must match
    /// exactly, so " 10" or "10.00" fall to the default; callers pass the trimmed drop-down value.
    /// </summary>
    private string klMoneyType(int payType,string money)
    {
        string theMoney = "";
        // Pay types 2, 3, 4, 5, 9, 10, 11, 12, 13, 14, 15, 20, 21, 22 and 24 have tables; anything
        // else goes to the outer default.
        switch (payType)
        {
            // Most codes in this method are a short letter prefix followed by the face value; pay
            // types 15 and 21 use numeric codes instead.
            case 2://搜狐
                switch (money)
                {
                    case "5":
                        theMoney = "sh5";
                        break;
                    case "10":
                        theMoney = "sh10";
                        break;
                    case "15":
                        theMoney = "sh15";
                        break;
                    case "30":
                        theMoney = "sh30";
                        break;
                    case "40":
                        theMoney = "sh40";
                        break;
                    case "100":
                        theMoney = "sh100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 3://九游
                switch (money)
                {
                    case "5":
                        theMoney = "jy57";
                        break;
                    case "10":
                        theMoney = "jy10";
                        break;
                    case "15":
                        theMoney = "jy15";
                        break;
                    case "20":
                        theMoney = "jy20";
                        break;
                    case "25":
                        theMoney = "jy25";
                        break;
                    case "30":
                        theMoney = "jy30";
                        break;
                    case "50":
                        theMoney = "jy50";
                        break;
                    case "100":
                        theMoney = "jy100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 4://神州行
                switch (money)
                {
                    case "10":
                        theMoney = "cm10";
                        break;
                    case "20":
                        theMoney = "cm20";
                        break;
                    case "30":
                        theMoney = "cm30";
                        break;
                    case "50":
                        theMoney = "cm50";
                        break;
                    case "100":
                        theMoney = "cm100";
                        break;
                    case "300":
                        theMoney = "cm300";
                        break;
                    case "500":
                        theMoney = "cm500";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 5://完美
                switch (money)
                {
                    case "15":
                        theMoney = "wm15";
                        break;
                    case "30":
                        theMoney = "wm30";
                        break;
                    case "50":
                        theMoney = "wm50";
                        break;
                    case "100":
                        theMoney = "wm100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 9://纵游
                switch (money)
                {
                    case "5":
                        theMoney = "sd5";
                        break;
                    case "10":
                        theMoney = "sd10";
                        break;
                    case "15":
                        theMoney = "sd15";
                        break;
                    case "25":
                        theMoney = "sd25";
                        break;
                    case "30":
                        theMoney = "sd30";
                        break;
                    case "35":
                        theMoney = "sd35";
                        break;
                    case "45":
                        theMoney = "sd45";
                        break;
                    case "50":
                        theMoney = "sd50";
                        break;
                    case "100":
                        theMoney = "sd100";
                        break;

                    case "300":
                        theMoney = "sd300";
                        break;

                    case "350":
                        theMoney = "sd350";
                        break;

                    case "1000":
                        theMoney = "sd1000";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 10://骏网
                switch (money)
                {
                    case "4":
                        theMoney = "jw4";
                        break;
                    case "5":
                        theMoney = "jw5";
                        break;
                    case "6":
                        theMoney = "jw6";
                        break;
                    case "10":
                        theMoney = "jw10";
                        break;
                    case "15":
                        theMoney = "jw15";
                        break;
                    case "30":
                        theMoney = "jw30";
                        break;
                    case "50":
                        theMoney = "jw50";
                        break;
                    case "100":
                        theMoney = "jw100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 11://网易
                switch (money)
                {
                    case "10":
                        theMoney = "wy10";
                        break;
                    case "15":
                        theMoney = "wy15";
                        break;
                    case "30":
                        theMoney = "wy30";
                        break;
                    case "50":
                        theMoney = "wy50";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 12://QQ点卡
                switch (money)
                {
                    case "5":
                        theMoney = "qq5";
                        break;
                    case "10":
                        theMoney = "qq10";
                        break;
                    case "15":
                        theMoney = "qq15";
                        break;
                    case "30":
                        theMoney = "qq30";
                        break;
                    case "60":
                        theMoney = "qq60";
                        break;
                    case "100":
                        theMoney = "qq100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 13://征途
                switch (money)
                {
                    case "10":
                        theMoney = "zt10";
                        break;
                    case "15":
                        theMoney = "zt15";
                        break;
                    case "20":
                        theMoney = "zt20";
                        break;
                    case "25":
                        theMoney = "zt25";
                        break;
                    case "30":
                        theMoney = "zt30";
                        break;
                    case "50":
                        theMoney = "zt50";
                        break;

                    case "60":
                        theMoney = "zt60";
                        break;
                    case "100":
                        theMoney = "zt100";
                        break;
                    case "300":
                        theMoney = "zt300";
                        break;
                    case "500":
                        theMoney = "zt500";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                
                break;
            case 14://联通
                switch (money)
                {
                    case "20":
                        theMoney = "cc20";
                        break;
                    case "30":
                        theMoney = "cc30";
                        break;
                    case "50":
                        theMoney = "cc50";
                        break;
                    case "100":
                        theMoney = "cc100";
                        break;
                    case "300":
                        theMoney = "cc300";
                        break;
                    case "500":
                        theMoney = "500";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            // Numeric codes. After SendKlPay's two-character cut, "187" becomes "18".
            case 15://电信
                switch (money)
                {
                    case "5":
                        theMoney = "187";
                        break;

                    case "10":
                        theMoney = "188";
                        break;
                    case "15":
                        theMoney = "189";
                        break;

                    case "20":
                        theMoney = "399";
                        break;
                    case "30":
                        theMoney = "400";
                        break;

                    case "1":
                        theMoney = "255";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 20://盛大互动
                switch (money)
                {
                    case "10":
                        theMoney = "dx10";
                        break;
                    case "30":
                        theMoney = "dx30";
                        break;
                    case "50":
                        theMoney = "dx50";
                        break;
                    case "100":
                        theMoney = "dx100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 21://网新卡
                switch (money)
                {
                    case "15":
                        theMoney = "151";
                        break;

                    case "30":
                        theMoney = "152";
                        break;

                    case "50":
                        theMoney = "153";
                        break;

                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 22://盖娅
                switch (money)
                {
                    case "5":
                        theMoney = "gy5";
                        break;
                    case "10":
                        theMoney = "gy10";
                        break;
                    case "20":
                        theMoney = "gy20";
                        break;
                    case "30":
                        theMoney = "gy30";
                        break;
                    case "50":
                        theMoney = "gy50";
                        break;
                    case "100":
                        theMoney = "gy100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 24://纵游
                switch (money)
                {
                    case "5":
                        theMoney = "zy5";
                        break;
                    case "10":
                        theMoney = "zy10";
                        break;

                    case "15":
                        theMoney = "zy15";
                        break;

                    case "20":
                        theMoney = "zy20";
                        break;
                    case "30":
                        theMoney = "zy30";
                        break;
                    case "50":
                        theMoney = "zy50";
                        break;
                    case "100":
                        theMoney = "zy100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            // An unknown pay type gives "00", the same value as an unknown face value, so callers
            // cannot tell the two cases apart.
            default:
                theMoney = "00";
                break;
        }
        return theMoney;
    }

    /// <summary>
    /// 充值卡支付
    /// </summary>
    private void SendYkPay()
    {
        // Merchant credentials come from interface record 12, not from the pay type, so every pay
        // type routed here uses the same merchant number and key.
        InterfaceModel interfaceModel = new InterfaceModel();
        interfaceModel.id = 12;
        // This lookup is outside the try; only the Rows[0] reads further down are covered by the
        // catch.
        DataSet interfaceDs = InterfaceBLL.GetList(interfaceModel);
        try
        {
            //支付通道，支付通道设置,对照说明
            //充值卡类型：0纵游一卡通、1盛大游戏卡、2搜狐一卡冲、3九游一卡通、4神州行、5完美一卡通、6搜狐一卡通、7征途游戏卡、8九游一卡通、9骏网一卡通、10久游一卡通、11网易一卡通、12Q币QQ卡、13纵游一卡通、14联通一卡通、15电信一卡通 20盛大 21网新卡 22盖娅 24纵游
            PayModel pm = (PayModel)Session["PayInfo"];
            // Turns the platform's pay type id into this gateway's numeric card type. Unlisted
            // ids, such as 15, fall to "0"; pay types 4 and 24 both send "13". The value goes into
            // the shared cardType field.
            switch (pm.payType)
            {
                case 2://搜狐
                    cardType = "6";
                    break;
                case 3://九游 
                    cardType = "8";
                    break;
                case 4://神州行  
                    cardType = "13";
                    break;
                case 5://完美 
                    cardType = "5";
                    break;
                case 9://纵游 
                    cardType = "2";
                    break;
                case 10://骏网 
                    cardType = "3";
                    break;
                case 11://网易  
                    cardType = "9";
                    break;
                case 12://QQ币 
                    cardType = "1";
                    break;
                case 13://征途
                    cardType = "7";
                    break;
                case 14://联通
                    cardType = "14";
                    break;
                case 20://盛大互动 
                    cardType = "12";
                    break;
                case 21://网新卡 
                    cardType = "15";
                    break;
                case 22://盖娅卡 
                    cardType = "16";
                    break;
                case 24://纵游
                    cardType = "13";
                    break;
                default:
                    cardType = "0";
                    break;
            }
            string cardnum = txtCardNo.Text.Trim(); //充值卡号
            string cardpwd = txtPass.Text.Trim(); //充值卡密码
            string cardname = cardType; //充值卡类型
            string money = dropMoney.SelectedValue; //充值卡面值
            string merchant_sp1 = "0"; //商家扩展字段1
            // Same host rule as Page_Load, but computed again from the current request instead of
            // read from ViewState.
            string webUrl = Request.Url.Port == 80 ? ("http://" + Request.Url.Host) : (Request.Url.Scheme + "://" + Request.Url.Authority);//回调地址
            string callbackUrl = webUrl + "/Pay/721k/Callback.aspx"; //网站回调地址
            string cid = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim(); //商户号
            string key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim(); //加密所用KEY

            // Sign source: type, merchant, card number, password, value, restrict, order id and
            // callback URL, in this order with raw values.
            string signsource = "type=" + cardname + "&parter=" + cid + "&cardno=" + cardnum + "&cardpwd=" + cardpwd + "&value=" + money + "&restrict=" + merchant_sp1 + "&orderid=" + billNo + "&callbackurl=" + callbackUrl;

            // The key is appended right after the callback URL with no separator, then the whole
            // string is hashed. HashPasswordForStoringInConfigFile returns uppercase hex, so
            // ToLower gives the lowercase digest the request carries.
            string sign = FormsAuthentication.HashPasswordForStoringInConfigFile(signsource + key, "MD5").ToLower();

            // Only the card number and password are URL-encoded; the other values, including the
            // callback URL, go into the query string as they are.
            string requestURL = string.Format("http://port.ekapay.cc/cardReceive.aspx?type={0}&parter={1}&cardno={2}&cardpwd={3}&value={4}&restrict={5}&orderid={6}&callbackurl={7}&sign={8}", cardname, cid, HttpUtility.UrlEncode(cardnum), HttpUtility.UrlEncode(cardpwd), money, merchant_sp1, billNo, callbackUrl, sign);

            // Synchronous GET. A non-success HTTP status makes GetResponse throw a WebException,
            // which ends in the catch below.
            HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(requestURL);
            HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();
            Stream stream = webResp.GetResponseStream();
            // The reply is read as UTF-8 text and then compared as a whole.
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string result = reader.ReadToEnd();
                reader.Dispose();
                reader.Close();
                webResp.Close();
                PayStateInfoModel payStateInfo = new PayStateInfoModel();

                // Only a reply equal to "opstate=0" counts as accepted; any extra text or
                // whitespace makes it a failure.
                if (result == "opstate=0")
                {
                    payStateInfo.state = "1";
                }
                else
                {
                    payStateInfo.state = "0";
                    // The three known negative codes get their own messages; every other reply
                    // gets the generic failure text.
                    switch (result)
                    {
                        case "opstate=-1":
                            payStateInfo.errmsg = "请求参数无效";
                            break;
                        case "opstate=-2":
                            payStateInfo.errmsg = "签名错误";
                            break;
                        case "opstate=-3":
                            payStateInfo.errmsg = "提交的卡密为重复提交";
                            break;
                        default:
                            payStateInfo.errmsg = "提交失败！";
                            break;
                    }
                }
                payStateInfo.gameName = labGameName.Text.Trim();
                payStateInfo.gameUserName = labGameUserName.Text.Trim();
                payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
                payStateInfo.cardNum = txtCardNo.Text.Trim();
                payStateInfo.cardPass = txtPass.Text.Trim();
                Session["PayState"] = payStateInfo;
                // The outcome reaches the result page through Session["PayState"], and
                // Response.End follows the redirect.
                Response.Redirect("Result.aspx?OrderNo=" + billNo);//将订单信息返现前端
                Response.End();
            }
        }
        catch (Exception ex)
        {
            // Any exception, including a missing interface row or a network error, writes the
            // message with the exception text and lets the page render.
            Response.Write("参数错误，提交失败！详细：" + ex.Message);//提交反馈信息
        }
    }

    /// <summary>
    /// 一代聚新支付
    /// </summary>
    private void SendJxPayCard()
    {
        // Merchant credentials come from interface record 11, shared by all pay types routed here.
        InterfaceModel interfaceModel = new InterfaceModel();
        interfaceModel.id = 11;
        DataSet interfaceDs = InterfaceBLL.GetList(interfaceModel);
        try
        {
            string web_url = "http://pay.19pay.com/pgworder/orderdirect.do"; //提交地址
            // Fixed protocol version, sent both inside the signed string and as a form field.
            string version_id = "2.00";//协议版本号
            string merchant_id = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim(); //商户号
            string merchant_key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim(); //密钥
            string verifystring = "";//MD5 签名
            // Local server date in yyyyMMdd form. It is both signed and posted, and the single
            // variable keeps the two copies equal.
            string order_date = DateTime.Now.ToString("yyyyMMdd");//订单日期
            string order_id = billNo;//订单号
            string amount = dropMoney.SelectedValue;//订单金额
            // Card number and password go through Dess.Encrypt with the first eight characters of
            // the merchant key before sending. A key shorter than eight characters makes Substring
            // throw, which the catch turns into its fixed error message.
            string cardnum1 = Dess.Encrypt(txtCardNo.Text.Trim(), merchant_key.Substring(0, 8)); //卡号
            string cardnum2 = Dess.Encrypt(txtPass.Text.Trim(), merchant_key.Substring(0, 8));//密码
            string currency = "RMB";
            string pm_id = "";//充值卡类型
            string pc_id = "";//充值卡面额ID
            PayModel pm = (PayModel)Session["PayInfo"];
            // Each pay type maps to a card class id and a denomination id. Unlisted ids, such as
            // 15, 21 and 22, get the strings of X characters from the default branch.
            switch (pm.payType)
            {
                case 2://搜狐
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010003";
                    break;
                case 3://九游 
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010005";
                    break;
                case 4://神州行  
                    pm_id = "CMJFK";
                    pc_id = "CMJFK00010001";
                    break;
                case 5://完美 
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010011";
                    break;
                case 9://纵游 
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010001";
                    break;
                case 10://骏网 
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010007";
                    break;
                case 11://网易  
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010012";
                    break;
                case 12://QQ币 
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010006";
                    break;
                case 13://征途
                    pm_id = "GMJFK";
                    pc_id = "GMJFK00010002";
                    break;
                case 14://联通
                    pm_id = "LTJFK";
                    pc_id = "LTJFK00020000";
                    break;
                case 20://盛大互动 
                    pm_id = "DXJFK";
                    pc_id = "DXJFK00010001";
                    break;
                case 24://纵游
                    pm_id = "CMJFK";
                    pc_id = "CMJFK00010112";
                    break;
                default:
                    pm_id = "XXXX";
                    pc_id = "XXXXXXXXXX";
                    break;
            }
            string returl = "";//跳转地址
            // Notification page built from the host kept in ViewState.
            string notify_url = ViewState["host"].ToString() +"/Pay/721k/card/Callback.aspx";//通知地址
            string retmode = "";//是否自动跳转
            string select_amount = dropMoney.SelectedValue;//金额选择
            string order_pdesc = "www.paysite.example"; //商品信息
            string user_name = ""; //用户姓名
            string user_phone = "";//用户固话
            string user_mobile = "";//用户手机
            string user_email = ""; //邮箱

            // The merchant key is the last name=value pair of the signed string itself, and the
            // digest is lowercase MD5 hex. The signature covers the encrypted card values, not the
            // plain ones, so encryption must happen before signing.
            string signvalue = "version_id=" + version_id + "&merchant_id=" + merchant_id + "&order_date=" + order_date + "&order_id=" + order_id + "&amount=" + amount + "&currency=" + currency + "&cardnum1=" + cardnum1 + "&cardnum2=" + cardnum2 + "&pm_id=" + pm_id + "&pc_id=" + pc_id + "&merchant_key=" + merchant_key;
            verifystring = FormsAuthentication.HashPasswordForStoringInConfigFile(signvalue, "md5").ToLower();
            WebClient client = new WebClient();
            NameValueCollection data = new NameValueCollection();
            data.Add("version_id", version_id);
            data.Add("merchant_id", merchant_id);
            data.Add("verifystring", verifystring);
            data.Add("order_date", order_date);
            data.Add("order_id", order_id);
            data.Add("amount", amount);
            data.Add("cardnum1", cardnum1);
            data.Add("cardnum2", cardnum2);
            data.Add("currency", currency);
            data.Add("pm_id", pm_id);
            data.Add("pc_id", pc_id);
            data.Add("returl", returl);
            data.Add("notify_url", notify_url);
            data.Add("retmode", retmode);
            data.Add("select_amount", select_amount);
            data.Add("order_pdesc", order_pdesc);
            data.Add("user_name", user_name);
            data.Add("user_phone", user_phone);
            data.Add("user_mobile", user_mobile);
            data.Add("user_email", user_email);
            // Posted as a URL-encoded form. The empty optional fields are still sent, as empty
            // values.
            byte[] responseArray = client.UploadValues(web_url, "POST", data);
            string receiveMsg = Encoding.Default.GetString(responseArray);
            //返回结果解析
            XmlDocument doc = new XmlDocument();
            // The reply must be well-formed XML; LoadXml throws on anything else, which ends in
            // the catch.
            doc.LoadXml(receiveMsg);
            // SelectSingleNode returns null when the result element is missing, and reading
            // InnerText then throws into the same catch.
            string curState = doc.SelectSingleNode("//response/result").InnerText;
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            // Only result "P" counts as accepted. Otherwise resultstr is mapped to a message, and
            // unknown codes get the generic text.
            if (curState == "P")
            {
                payStateInfo.state = "1";
            }
            else
            {
                payStateInfo.state = "0";
                switch (doc.SelectSingleNode("//response/resultstr").InnerText)
                {
                    case "10016":
                        payStateInfo.errmsg = "该订单支付已成功，不能重复提交";
                        break;
                    case "10076":
                        payStateInfo.errmsg = "该订单支付已失败，不能重复提交";
                        break;
                    case "10120":
                        payStateInfo.errmsg = "该订单正在处理中";
                        break;
                    case "10014":
                        payStateInfo.errmsg = "金额格式异常";
                        break;
                    case "10123":
                        payStateInfo.errmsg = "协议输入参数有误";
                        break;
                    case "82009":
                        payStateInfo.errmsg = "卡号密码加解密失败";
                        break;
                    case "11111":
                        payStateInfo.errmsg = "MD5验证失败或订单参数有误";
                        break;
                    default:
                        payStateInfo.errmsg = "提交失败！";
                        break;
                }
            }
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            Session["PayState"] = payStateInfo;
            Response.Redirect("Result.aspx?OrderNo=" + billNo);//将订单信息返现前端
        }
        catch
        {
            // No exception detail is written here, so every failure on this path shows only the
            // fixed message.
            Response.Write("参数错误，提交失！");//提交反馈信息
        }
    }

    /// <summary>
    /// 易宝接口
    /// </summary>
    private void SendRalvatecCard()
    {
        // This local cardType hides the field of the same name, so the shared field is left
        // untouched on this path.
        string cardType = "";
        //交易接口商属性设置
        InterfaceModel interfaceModel = new InterfaceModel();
        // Interface record 2 supplies the merchant id; this method reads only its customerID
        // column.
        interfaceModel.id = 2;
        DataSet interfaceDs = InterfaceBLL.GetList(interfaceModel);

        PayModel payModel = (PayModel)Session["PayInfo"];
        // Pay type id to the gateway's card code; unlisted ids fall back to "XXXX".
        switch (payModel.payType)
        {
            case 2://搜狐
                cardType = "SOHU";
                break;
            case 3://九游
                cardType = "JIUYOU";
                break;
            case 4://神州行
                cardType = "SZX";
                break;
            case 5://完美
                cardType = "WANMEI";
                break;
            case 9://纵游
                cardType = "SNDACARD";
                break;
            case 10://骏网
                cardType = "JUNNET";
                break;
            case 11://网易
                cardType = "NETEASE";
                break;
            case 12://qq卡
                cardType = "QQCARD";
                break;
            case 13://征途
                cardType = "ZHENGTU";
                break;
            case 14://联通
                cardType = "UNICOM";
                break;
            case 18://盈动
                cardType = "YPCARD";
                break;
            case 19:
                cardType = "LIANHUAOKCARD";
                break;
            case 20://电信
                cardType = "TELECOM";
                break;
            case 24://纵游
                cardType = "ZONGYOU";
                break;
            case 25://天下游戏一卡通
                cardType = "TIANXIA";
                break;
            case 26://天宏一卡通
                cardType = "TIANHONG";
                break;
            default:
                cardType = "XXXX";
                break;
        }
        // This path does not set Session["PayState"]. It stores the game name and user name under
        // their own session keys instead.
        Session["gameName"] = labGameName.Text.Trim();
        Session["gameUserName"] = labGameUserName.Text.Trim();
        // Callback page on this site, built from the host saved in ViewState; it is sent
        // HTML-attribute-encoded in the p8_Url field.
        returnUrl = ViewState["host"].ToString() +"/Pay/RalvaTec/card/Callback.aspx";
        // Instead of calling the gateway from the server, this writes a hidden form aimed at the
        // local AnnulCard.aspx page, plus a script that submits it once the browser loads the
        // response. The card number and password travel to the browser inside this form.
        Response.Write("<form name='yeepaysubmit' method='post' action='../pay/RalvaTec/card/AnnulCard.aspx'>");
        Response.Write("<input type='hidden' name='p2_Order' value=" + billNo + ">");
        // The amount is written through decimal.Parse. This method has no catch, so a non-numeric
        // value throws out of the click handler.
        Response.Write("<input type='hidden' name='p3_Amt' value=" + decimal.Parse(dropMoney.SelectedValue) + ">");
        Response.Write("<input type='hidden' name='p4_verifyAmt' value='false'>");
        Response.Write("<input type='hidden' name='p5_Pid' value='GamePay'>");
        Response.Write("<input type='hidden' name='p6_Pcat' value='GamePay'>");
        Response.Write("<input type='hidden' name='p7_Pdesc' value='GamePay'>");
        // Values that come from the user or can contain spaces or quotes are
        // HTML-attribute-encoded and quoted; the fixed and numeric values are written without
        // quotes.
        Response.Write("<input type='hidden' name='p8_Url' value='" + HttpUtility.HtmlAttributeEncode(returnUrl) + "'>");
        Response.Write("<input type='hidden' name='pa_MP' value='GamePay'>");
        Response.Write("<input type='hidden' name='pa7_cardAmt' value=" + decimal.Parse(dropMoney.SelectedValue) + ">");
        Response.Write("<input type='hidden' name='pa8_cardNo' value='" + HttpUtility.HtmlAttributeEncode(txtCardNo.Text.Trim()) + "'>");
        Response.Write("<input type='hidden' name='pa9_cardPwd' value='" + HttpUtility.HtmlAttributeEncode(txtPass.Text.Trim()) + "'>");
        Response.Write("<input type='hidden' name='pd_FrpId' value=" + cardType + ">");
        Response.Write("<input type='hidden' name='pr_NeedResponse' value='0'>");
        Response.Write("<input type='hidden' name='pz_userId' value=" +
            interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim() + ">");
        // Current server time in the server culture's default format.
        Response.Write("<input type='hidden' name='pz1_userRegTime' value="
            + DateTime.Now.ToString() + ">");
        Response.Write("</form>");
        Response.Write("<script>");
        Response.Write("document.yeepaysubmit.submit()");
        Response.Write("</script>");
    }

    /// <summary>
    /// Works out the revenue split for the chosen face value and inserts a new order with state 0,
    /// returning OrderBLL.InsertData's result. Three percentage rates feed in: the member's rate
    /// for this pay type, the agent's rate above the member's (kept as the difference), and the
    /// platform cost rate. Each money figure is rate / 100 × face value.
    /// </summary>
    private int AddOrder()
    {
        try
        {
            PayModel payModel = (PayModel)Session["PayInfo"];

            // Reads the game row again and refreshes labGameName from it; the gateway paths later
            // copy the label's text into PayState.
            DataSet gameDs = PayBLL.GetPayGameInfo(payModel);
            labGameName.Text = gameDs.Tables["ds"].Rows[0]["gameName"].ToString();


            // yuanbao must hold an integer string. A decimal or empty value throws, and the catch
            // at the end rethrows it.
            int yuanbao = Convert.ToInt32(gameDs.Tables["ds"].Rows[0]["yuanbao"].ToString());
            decimal jiangli = 0;
            // The bonus percentage is optional. An empty value, "0", a missing column or a
            // non-integer all leave it at 0.
            try
            {
                if (gameDs.Tables["ds"].Rows[0]["jiangli"].ToString() != "" &&
                    gameDs.Tables["ds"].Rows[0]["jiangli"].ToString() != "0")
                {
                    jiangli = Convert.ToInt32(gameDs.Tables["ds"].Rows[0]["jiangli"].ToString());
                }
                else
                {
                    jiangli = 0;
                }
            }
            catch
            {
                jiangli = 0;
            }
            // Currency count before any bonus: with yuanbao 100 and a face value of 30, 100 × 30 =
            // 3000.
            decimal ybCount = decimal.Parse(yuanbao.ToString()) * decimal.Parse(dropMoney.SelectedValue);
            if (jiangli != 0)
            {
                // Adds the bonus share: with jiangli 10, 10 / 100 × 3000 + 3000 = 3300.
                ybCount = jiangli / 100 * ybCount + ybCount;
            }
            GameInfoModel gameInfoModel = new GameInfoModel();
            gameInfoModel.id = payModel.gameID;
            // The userID on the game's record is the member whose rates are looked up below; the
            // game must have a row, or this line throws.
            int userID = Convert.ToInt32(GameInfoDLL.GetGames(gameInfoModel).Tables["ds"].Rows[0]["userID"].ToString());
           

            //获得会员渠道费率
            decimal userPercentage = 0;

            AwardModel awardModel = new AwardModel();
            awardModel.userID = userID;
            awardModel.pid = payModel.payType;

            // Member-specific rate for this pay type. If the lookup yields no row or an unparsable
            // value, the catch falls back to the pay type's default percentage.
            DataSet userCardDs = PayListDLL.GetUserCard(awardModel);
            try
            {
                userPercentage = decimal.Parse(userCardDs.Tables["ds"].Rows[0]["percentage"].ToString());
            }
            catch
            {
                PayListModel payListModel = new PayListModel();
                payListModel.id = payModel.payType;
                userPercentage = decimal.Parse(PayListDLL.GetPayTypeInfo(payListModel).Tables["ds"].Rows[0]["percentage"].ToString());

            }


            decimal agentPrice = 0;
            decimal agentPercentage = 0;
            UserInfoModel user = new UserInfoModel();
            user.id = userID;
            try
            {
                // parentID on the member row names the agent. A value of 0 means no agent, so both
                // agent figures stay 0.
                int agentID = Convert.ToInt32(UserInfoBLL.GetUser(user).Tables["ds"].Rows[0]["parentID"].ToString());
                if (agentID != 0)
                {
                    AgentTichengModel agentTiCheng = new AgentTichengModel();
                    agentTiCheng.type = payModel.payType;
                    agentTiCheng.agentID = agentID;
                    try
                    {
                        // The agent's rate for this pay type, minus the member's rate. With agent
                        // 95, member 90 and face value 100, agentPercentage becomes 5 and
                        // agentPrice is 5 / 100 × 100 = 5.
                        agentPercentage = decimal.Parse(AgentInfoBLL.GetAgentTicheng(agentTiCheng).Tables["ds"].Rows[0]["percentage"].ToString());
                        agentPercentage = agentPercentage - userPercentage;
                        agentPrice = agentPercentage / 100 * decimal.Parse(dropMoney.SelectedValue);
                    }
                    catch
                    {
                        // Same calculation, using the pay type's default agentPercentage when the
                        // agent has no rate of its own.
                        PayListModel payListModel = new PayListModel();
                        payListModel.id = payModel.payType;
                        agentPercentage = decimal.Parse(PayListDLL.GetPayTypeInfo(payListModel).Tables["ds"].Rows[0]["agentPercentage"].ToString());
                        agentPercentage = agentPercentage - userPercentage;
                        agentPrice = agentPercentage / 100 * decimal.Parse(dropMoney.SelectedValue);
                    }
                }

            }
            catch
            {
                // If the member lookup or the fallback fails, agentPrice is reset to 0;
                // agentPercentage keeps whatever value it had reached, and sysPrice below uses it.
                agentPrice = 0;
            }



            //根据所选充值类型确定成本
            decimal costValue = 0;
            decimal sysPrice = 0;
            PayListModel pm = new PayListModel();
            pm.id = payModel.payType;
            // Platform cost rate for the pay type. This lookup has no fallback, so a missing row
            // throws out of AddOrder.
            costValue = decimal.Parse(PayListDLL.GetPayTypeInfo(pm).Tables["ds"].Rows[0]["cost"].ToString());//获得平台的成本
            if (costValue != 0)
            {
                //系统获得收益 = 系统成本 - 会员渠道成本 - 共算渠道成本
                sysPrice = (costValue - userPercentage - agentPercentage) / 100 * decimal.Parse(dropMoney.SelectedValue);
            }
            else
            {
                // A cost rate of 0 records no platform share.
                sysPrice = 0;
            }

            OrderModel oModel = new OrderModel();
            oModel.userID = userID;
            oModel.gameID = payModel.gameID;
            oModel.gameUser = payModel.gameUserName;
            oModel.qq = labQQ.Text.Trim();
            oModel.orderNo = billNo;
            oModel.state = 0;
            oModel.agentState = 0;
            oModel.status = 0;
            oModel.price = decimal.Parse(dropMoney.SelectedValue);
            oModel.ybCount = 0;
            // Readable member share. Member rate 90 on face value 100 gives "90.0 (90%)", because
            // decimal keeps the extra decimal place from 90 / 100 = 0.9.
            oModel.description = userPercentage / 100 * decimal.Parse(dropMoney.SelectedValue) + " (" + userPercentage + "%)";
            oModel.userPrice = userPercentage / 100 * decimal.Parse(dropMoney.SelectedValue);
            oModel.agentPrice = agentPrice;
            oModel.sysPrice = sysPrice;
            oModel.type = labPayType.Text.Trim();
            // sendCode stores the card number only, not the password.
            oModel.sendCode = txtCardNo.Text.Trim();
            oModel.createDate = DateTime.Now;
            return OrderBLL.InsertData(oModel);
        }
        catch (Exception ex)
        {
            // Rethrown, so any failure stops btnSubmit_Click before a gateway is contacted.
            throw ex;
        }
    }

    /// <summary>
    /// Prepares the shared fields for SubmitCard from the pay type's card key row. InterfaceType
    /// must run before the signature is built, because it sets returnUrl, which is part of the
    /// signed string, and postAddress.
    /// </summary>
    private void SendCard()
    {
        PayModel payModel = (PayModel)Session["PayInfo"];
        PayListModel payListModel = new PayListModel();
        payListModel.id = payModel.payType;
        DataSet interfaceDs = PayListDLL.GetCardKEY(payListModel);
        customerID = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        billMoney = dropMoney.SelectedValue.Trim();
        key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        cardType = interfaceDs.Tables["ds"].Rows[0]["network"].ToString().Trim();
        // The row's parent column decides the gateway address. InterfaceType acts on one value
        // only; for any other value, postAddress and returnUrl keep their empty initial values.
        InterfaceType(interfaceDs.Tables["ds"].Rows[0]["parent"].ToString().Trim());
        cardNum = txtCardNo.Text.Trim();
        cardPass = txtPass.Text.Trim();
        // Fixed site text for both remark fields; only mark is part of the signature.
        remark = "www.paysite.example";
        mark = "www.paysite.example";

        // The signed string covers customer, order number, notice URL, mark and key only; the card
        // number, password and amount are not part of it.
        string signValue = "customerid=" + customerID + "&sdcustomno=" + billNo + "&noticeurl=" + returnUrl + "&mark=" + mark + "&key=" + key;
        sign = Encrypt.MD5Encrypt(signValue).ToUpper();

        SubmitCard();
    }

    /// <summary>
    /// For the one parent value it recognises, sets the gateway address and callback URL and
    /// derives cardMoney, which is the card type followed by a three-digit face value. Any other
    /// value changes nothing.
    /// </summary>
    private void InterfaceType(string faceType)
    {
        if (faceType == "51Card")
        {

            postAddress = "http://it.51esales.net/gateway/zfgateway.asp";  //交易地址
            returnUrl = ViewState["host"].ToString()+"/Pay/721k/Receive.aspx";
            // For ordinary card types the face value is left-padded to three digits and any dot is
            // removed. "5" becomes "005", "50" becomes "050" and "100" stays as it is, and each
            // result is appended to cardType.
            if (cardType != "rxk")
            {
                string cardMon = "";
                if (dropMoney.SelectedValue.Trim().Length == 1)
                {
                    cardMon = "00" + dropMoney.SelectedValue.Trim();
                }
                else if (dropMoney.SelectedValue.Trim().Length == 2)
                {
                    cardMon = "0" + dropMoney.SelectedValue.Trim();
                }
                else
                {
                    cardMon = dropMoney.SelectedValue.Trim();
                }
                cardMoney = cardType + cardMon.Replace(".", "");
            }
            else
            {
                // This card type uses its own fixed codes; a face value not listed leaves
                // cardMoney unchanged.
                switch (dropMoney.SelectedValue.Trim())
                {
                    case "5":
                        cardMoney = "rxk005";
                        break;
                    case "10":
                        cardMoney = "rxk010";
                        break;
                    case "35":
                        cardMoney = "rxk035";
                        break;
                    case "100":
                        cardMoney = "rxk0100";
                        break;
                    case "350":
                        cardMoney = "rxk0350";
                        break;
                    case "1000":
                        cardMoney = "rxk000";
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Sends the card with a single GET whose query string carries the signed order details and the
    /// card, then records the plain-text reply.
    /// </summary>
    private void Sendsywyqs()
    {
        try
        {
            PayModel payModel = (PayModel)Session["PayInfo"];
            PayListModel payListModel = new PayListModel();
            payListModel.id = payModel.payType;
            // Merchant number and key for this pay type; a missing row throws into the catch at
            // the end.
            DataSet interfaceDs = PayListDLL.GetCardKEY(payListModel);
            customerID = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
            billMoney = dropMoney.SelectedValue.Trim();
            key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
            returnUrl = ViewState["host"].ToString()+"/Pay/721k/Callback.aspx";
            // The signature covers merchant, order number, card type letter, return URL, the fixed
            // attach text and key. The amount, denomination code and card details are not signed.
            string signValue = "bargainor_id=" + customerID + "&sp_billno=" + billNo + "&pay_type=" + YwyqsCardType(payModel.payType) + "&return_url=" + returnUrl + "&attach=www.paysite.example&key=" + key;
            string sign = Encrypt.MD5Encrypt(signValue).ToUpper();
            // select_url and return_url both carry the callback page, and only the password and
            // card number are URL-encoded. YwyqsCardType is called again with the same input as in
            // the signature, so both calls give the same letter.
            string requestUrl = "http://api.721k.com/api/Pay_digate.aspx?bargainor_id=" + customerID + "&select_url=" + returnUrl + "&sp_billno=" + billNo + "&pay_type=" + YwyqsCardType(payModel.payType) + "&return_url=" + returnUrl + "&attach=www.paysite.example&sign=" + sign + "&total_fee=" + dropMoney.SelectedValue.Trim() + "&ka_type1=" + YwyqsMoneyType(payModel.payType, dropMoney.SelectedValue.Trim()) + "&ka_password1=" + HttpUtility.UrlEncode(txtPass.Text.Trim()) + "&ka_number1=" + HttpUtility.UrlEncode(txtCardNo.Text.Trim());
            WebRequest myRequest = System.Net.WebRequest.Create(requestUrl);
            WebResponse myResponse = myRequest.GetResponse();
            Stream receiveStream = myResponse.GetResponseStream();
            StreamReader readStream = new StreamReader(receiveStream, Encoding.Default);
            // Decoded with the default code page and trimmed, so a trailing newline does not stop
            // an "OK" reply from matching.
            string result = readStream.ReadToEnd().Trim();
            myResponse.Close();
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            if (result == "OK")
            {
                payStateInfo.state = "1";
            }
            else
            {
                payStateInfo.state = "0";
                // Any other reply is shown to the user as the error text.
                payStateInfo.errmsg = result;
            }
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            Session["PayState"] = payStateInfo;
            Response.Redirect("Result.aspx?OrderNo=" + billNo);
        }
        catch
        {
            // Every failure, from a missing key row to a network error, gets the same message, and
            // the response ends.
            Response.Write("15173提交失败，请联系技术！");
            Response.End();
            return;
        }
    }

    /// <summary>
    /// 15173充值卡类型
    /// </summary>
    /// <param name="cardId">卡类型ID</param>
    /// <returns></returns>
    private string YwyqsCardType(int cardId)
    {
        // Maps pay type ids to single-letter gateway codes. Ids 2, 12, 15, 24 and any other
        // unlisted id fall to "z". The local name hides the cardType field, which stays unchanged.
        string cardType = "";
        switch (cardId)
        {
            case 3:
                cardType = "q"; //九游一卡通
                break;
            case 4:
                cardType = "a"; //神州行一卡通
                break;
            case 10: //骏网卡
                cardType = "b";
                break;
            case 9: //纵游一卡通
                cardType = "c";
                break;
            case 13: //征途一卡通
                cardType = "d";
                break;
            case 5: //完美一卡通
                cardType = "n";
                break;
            case 14: //联通一卡通
                cardType = "x";
                break;
            case 11: //网易一卡通
                cardType = "m";
                break;
            case 20://盛大互动
                cardType = "y";
                break;
            case 21://网新
                cardType = "f";
                break;
            case 22://盖娅
                cardType = "g";
                break;
            default:
                cardType = "z";
                break;
        }
        return cardType;
    }
    /// <summary>
    /// 15173充值点卡金额
    /// </summary>
    /// <param name="payType">卡类型ID</param>
    /// <param name="money">点卡金额</param>
    /// <returns></returns>
    private string YwyqsMoneyType(int payType, string money)
    {
        // Numeric denomination id for each pay type and face value. Pairs not listed, and pay
        // types 2, 12, 15 and 24, return "00".
        string theMoney = "";
        switch (payType)
        {
            case 3://九游
                switch (money)
                {
                    case "5":
                        theMoney = "71";
                        break;
                    case "10":
                        theMoney = "72";
                        break;
                    case "15":
                        theMoney = "73";
                        break;
                    case "20":
                        theMoney = "147";
                        break;
                    case "25":
                        theMoney = "76";
                        break;
                    case "30":
                        theMoney = "74";
                        break;
                    case "50":
                        theMoney = "75";
                        break;
                    case "100":
                        theMoney = "145";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 4://神州行
                switch (money)
                {
                    case "10":
                        theMoney = "92";
                        break;
                    case "30":
                        theMoney = "52";
                        break;
                    case "50":
                        theMoney = "4";
                        break;
                    case "100":
                        theMoney = "5";
                        break;
                    case "300":
                        theMoney = "114";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 10://骏网
                switch (money)
                {
                    case "5":
                        theMoney = "49";
                        break;
                    case "6":
                        theMoney = "66";
                        break;
                    case "10":
                        theMoney = "10";
                        break;
                    case "15":
                        theMoney = "11";
                        break;
                    case "30":
                        theMoney = "12";
                        break;
                    case "50":
                        theMoney = "13";
                        break;
                    case "100":
                        theMoney = "14";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 9://纵游
                switch (money)
                {
                    case "5":
                        theMoney = "38";
                        break;
                    case "10":
                        theMoney = "6";
                        break;
                    case "15":
                        theMoney = "93";
                        break;
                    case "25":
                        theMoney = "110";
                        break;
                    case "30":
                        theMoney = "7";
                        break;
                    case "35":
                        theMoney = "111";
                        break;
                    case "45":
                        theMoney = "8";
                        break;
                    case "50":
                        theMoney = "47";
                        break;
                    case "100":
                        theMoney = "9";
                        break;
                    case "300":
                        theMoney = "112";
                        break;
                    case "350":
                        theMoney = "113";
                        break;
                    case "1000":
                        theMoney = "48";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 13://征途
                switch (money)
                {
                    case "10":
                        theMoney = "39";
                        break;
                    case "15":
                        theMoney = "121";
                        break;
                    case "20":
                        theMoney = "40";
                        break;
                    case "25":
                        theMoney = "122";
                        break;
                    case "30":
                        theMoney = "50";
                        break;
                    case "50":
                        theMoney = "42";
                        break;
                    case "60":
                        theMoney = "43";
                        break;
                    case "100":
                        theMoney = "44";
                        break;
                    case "300":
                        theMoney = "45";
                        break;
                    case "468":
                        theMoney = "70";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 5://完美
                switch (money)
                {
                    case "15":
                        theMoney = "115";
                        break;
                    case "30":
                        theMoney = "116";
                        break;
                    case "50":
                        theMoney = "117";
                        break;
                    case "100":
                        theMoney = "118";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 14://联通
                switch (money)
                {
                    case "20":
                        theMoney = "129";
                        break;
                    case "30":
                        theMoney = "130";
                        break;
                    case "50":
                        theMoney = "135";
                        break;
                    case "100":
                        theMoney = "136";
                        break;
                    case "300":
                        theMoney = "137";
                        break;
                    case "500":
                        theMoney = "138";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 11://网易
                switch (money)
                {
                    case "10":
                        theMoney = "146";
                        break;
                    case "15":
                        theMoney = "53";
                        break;
                    case "30":
                        theMoney = "54";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 20:
                switch (money)
                {
                    case "50":
                        theMoney = "148";
                        break;
                    case "100":
                        theMoney = "149";
                        break;

                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 21:
                switch (money)
                {
                    case "15":
                        theMoney = "151";
                        break;
                    case "30":
                        theMoney = "152";
                        break;
                    case "50":
                        theMoney = "153";
                        break;

                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 22:
                switch (money)
                {
                    case "5":
                        theMoney = "154";
                        break;
                    case "10":
                        theMoney = "155";
                        break;
                    case "30":
                        theMoney = "156";
                        break;
                    case "100":
                        theMoney = "157";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            default:
                theMoney = "00";
                break;
        }
        return theMoney;
    }

    private void SubmitCard()
    {
        try
        {
            string zeroPad = "0000";
            string faceno = cardType + zeroPad.Substring(0, Math.Max(0, 3 - billMoney.Length)) + billMoney;
            WebClient client = new WebClient();
            NameValueCollection data = new NameValueCollection();
            data.Add("customerid", customerID);
            data.Add("sdcustomno", billNo);
            data.Add("superid", "YOUR_SUPER_ID");
            data.Add("ordermoney", billMoney);
            data.Add("cardno", cardType);
            data.Add("faceno", faceno);
            data.Add("cardnum", cardNum);
            data.Add("cardpass", cardPass);
            data.Add("noticeurl", returnUrl);
            data.Add("remarks", remark);
            data.Add("mark", mark);
            data.Add("sign", sign);
            byte[] responseArray = client.UploadValues(postAddress, "POST", data);
            string receiveMsg = Encoding.Default.GetString(responseArray);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(receiveMsg);
            string curState = doc.SelectSingleNode("//item[@name='state']").Attributes["value"].Value;
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            if (curState == "1")
            {
                payStateInfo.state = "1";
            }
            else
            {
                payStateInfo.state = curState;
                payStateInfo.errmsg = doc.SelectSingleNode("//item[@name='errmsg']").Attributes["value"].Value;
            }
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            Session["PayState"] = payStateInfo;
            Response.Redirect("Result.aspx?OrderNo=" + billNo);
        }
        catch (Exception ex)
        {
            Response.Write("提交失败，请联系接口商！" + ex.Message);
            return;
        }
    }

    /// <summary>
    /// 快神州一卡通支付
    /// </summary>
    private void sendKb()
    {
        // Two request shapes. Pay type 15 goes to a second endpoint with its own parameters and a
        // short numeric reply code; every other pay type goes through the denomination-id endpoint
        // and expects "OK".
        PayModel payModel = (PayModel)Session["PayInfo"];
        PayListModel payListModel = new PayListModel();
        payListModel.id = payModel.payType;
        DataSet interfaceDs = PayListDLL.GetCardKEY(payListModel);
        // These locals hide the customerID and key fields, so the shared fields keep their earlier
        // values.
        string customerID = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        string key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        string cpOrderId = billNo;
        if (payModel.payType != 15)
        {
            // spId comes from KbMoneyType; an unlisted pair sends "00".
            string spId = KbMoneyType(payModel.payType, dropMoney.SelectedValue.Trim());
            string cardNumber = txtCardNo.Text.Trim();
            string cardPassword = txtPass.Text.Trim();
            string returnUrl = ViewState["host"].ToString() + "/Pay/721k/bank/Return.aspx";
            string extData = "www.paysite.example";
            // The signed string runs user id, sp id, order number, key, return URL and extra data,
            // with the key in the middle. The card number and password are not signed. md5 with 32
            // gives the full uppercase digest.
            string signSource = "user_id=" + customerID + "&sp_id=" + spId + "&sp_billno=" + cpOrderId + "&sp_key=" + key + "&sp_returnurl=" + returnUrl + "&sp_extdata=" + extData;
            string sign1 = md5(signSource, 32).ToUpper();
            // The card number and password are URL-encoded; the return URL and extra data are
            // appended raw.
            string parameterValue = "http://pay.kbpay.cn/gate/index.asp?user_id=" + customerID + "&sp_billno=" + cpOrderId + "&sp_id="
                + spId + "&sp_cardnumber=" + HttpUtility.UrlEncode(cardNumber) + "&sp_cardpassword=" + HttpUtility.UrlEncode(cardPassword) + "&sp_returnurl=" + returnUrl + "&sp_extdata=" + extData
                 + "&sign=" + sign1;
            WebRequest myRequest = System.Net.WebRequest.Create(parameterValue);
            WebResponse myResponse = myRequest.GetResponse();
            Stream receiveStream = myResponse.GetResponseStream();
            StreamReader readStream = new StreamReader(receiveStream, Encoding.Default);
            string result = readStream.ReadToEnd();
            receiveStream.Close();
            readStream.Close();
            myResponse.Close();
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            // Only a reply equal to "OK" is accepted; anything else is shown after the failure
            // prefix.
            if (result == "OK")
            {
                payStateInfo.state = "1";
            }
            else
            {
                payStateInfo.state = "0";
                payStateInfo.errmsg = "提交失败：" + result;
            }
            Session["PayState"] = payStateInfo;
            Response.Redirect("Result.aspx?OrderNo=" + billNo);
        }
        else
        {
            string dk_money1 = dropMoney.SelectedValue.Trim(); //档卡面值
            string cardnumberFirst = txtCardNo.Text.Trim();//档卡卡号
            string card_password = txtPass.Text.Trim(); //档卡密码
            string linkid = cpOrderId;
            string extData = "www.paysite.example";
            // The client address and referring page come from the request's server variables and
            // are sent along. A missing Referer gives null; UrlEncode returns null for it, and
            // string concatenation turns that into an empty value.
            string clientIp = Request.ServerVariables["Remote_Addr"]; //获得客户IP
            string refererUrl = Request.ServerVariables["Http_Referer"]; //获得提交URL
            // Signed string: customer, card number, password, key, order id and extra data. The
            // amount is sent but not signed.
            string signSource = "cpid=" + customerID + "&tel=" + cardnumberFirst + "&pwd=" + card_password +  "&spkey=" + key + "&linkid=" + linkid + "&extdata=" + extData;
            string sign1 = md5(signSource, 32).ToUpper();
            string parameterValue = "http://pay.kbpay.cn/16836512.asp?cpid=" + customerID + "&tel=" + HttpUtility.UrlEncode(cardnumberFirst) + "&pwd=" + HttpUtility.UrlEncode(card_password) +  
             "&money=" + dk_money1 + "&linkid=" + linkid + "&extdata=" + extData + "&sign=" + sign1 + "&ip=" + clientIp + "&url=" + HttpUtility.UrlEncode(refererUrl);
            WebRequest myRequest = System.Net.WebRequest.Create(parameterValue);
            WebResponse myResponse = myRequest.GetResponse();
            Stream receiveStream = myResponse.GetResponseStream();
            StreamReader readStream = new StreamReader(receiveStream, Encoding.Default);
            // The reply is cut to its first two characters. PadRight(2) pads short replies so
            // Substring cannot throw, and Trim drops the padding. "5" becomes "5 " and then "5",
            // "-3" stays "-3", and a reply "100" would become "10".
            string result = readStream.ReadToEnd().PadRight(2).Substring(0, 2).Trim(); //应答码为一至两位
            receiveStream.Close();
            readStream.Close();
            myResponse.Close();
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            // Replies 5, 10 and 15 are accepted. Known negative codes get their own messages, and
            // anything else, including an empty reply, is reported as a signature error.
            if (result == "5" || result == "10" || result == "15")
            {
                payStateInfo.state = "1";
            }
            else
            {
                switch (result)
                {
                    case "-1":
                        payStateInfo.errmsg = "充值卡不存在";
                        break;
                    case "-2":
                        payStateInfo.errmsg = "充值卡号输入错误";
                        break;
                    case "-3":
                        payStateInfo.errmsg = "该卡已被使用过";
                        break;
                    case "-4":
                        payStateInfo.errmsg = "此卡未扣费成功,限制使用";
                        break;
                    case "-5":
                        payStateInfo.errmsg = "该卡限制使用";
                        break;
                    case "-8":
                        payStateInfo.errmsg = "电话号码或密码错误";
                        break;
                    case "-9":
                        payStateInfo.errmsg = "电话号码或密码错误";
                        break;
                    default:
                        payStateInfo.errmsg = "签名错误";
                        break;
                }
                payStateInfo.state = "0";
            }

            Session["PayState"] = payStateInfo;
            Response.Redirect("Result.aspx?OrderNo=" + billNo);
        }

    }

    /// <summary>
    /// 邮币卡CMD5加密方式
    /// </summary>
    /// <param name="str"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public string md5(string str, int code)
    {
        // With code 16 the result is the 16 characters starting at zero-based index 8 of the
        // 32-character uppercase hex, that is the middle half. Any other code returns all 32
        // characters.
        if (code == 16) //16位MD5加密（取32位加密的9~25字符） 
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper().Substring(8, 16);
        }
        return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper();
    }

    /// <summary>
    /// 获得邮币卡支付方式
    /// </summary>
    /// <param name="payType"></param>
    /// <param name="money"></param>
    /// <returns></returns>
    private string KbMoneyType(int payType,string money)
    {
        // Numeric product ids for sendKb's first endpoint, built like the other lookups: unlisted
        // pay types or face values return "00". Pay type 24 has no table here, so it always gets
        // "00".
        string theMoney = "";
        switch (payType)
        {
            case 2://搜狐
                switch (money)
                {
                    case "5":
                        theMoney = "28";
                        break;
                    case "10":
                        theMoney = "29";
                        break;
                    case "15":
                        theMoney = "30";
                        break;
                    case "30":
                        theMoney = "31";
                        break;
                    case "40":
                        theMoney = "32";
                        break;
                    case "100":
                        theMoney = "33";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 3://九游
                switch (money)
                {
                    case "5":
                        theMoney = "57";
                        break;
                    case "10":
                        theMoney = "58";
                        break;
                    case "15":
                        theMoney = "59";
                        break;
                    case "20":
                        theMoney = "60";
                        break;
                    case "25":
                        theMoney = "60";
                        break;
                    case "30":
                        theMoney = "61";
                        break;
                    case "50":
                        theMoney = "62";
                        break;
                    case "100":
                        theMoney = "261";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 4://神州行
                switch (money)
                {
                    case "10":
                        theMoney = "1";
                        break;
                    case "20":
                        theMoney = "368";
                        break;
                    case "30":
                        theMoney = "2";
                        break;
                    case "50":
                        theMoney = "3";
                        break;
                    case "100":
                        theMoney = "4";
                        break;
                    case "300":
                        theMoney = "5";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 5://完美
                switch (money)
                {
                    case "15":
                        theMoney = "69";
                        break;
                    case "30":
                        theMoney = "70";
                        break;
                    case "50":
                        theMoney = "71";
                        break;
                    case "100":
                        theMoney = "72";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 9://纵游
                switch (money)
                {
                    case "5":
                        theMoney = "6";
                        break;
                    case "10":
                        theMoney = "7";
                        break;
                    case "15":
                        theMoney = "8";
                        break;
                    case "25":
                        theMoney = "9";
                        break;
                    case "30":
                        theMoney = "10";
                        break;
                    case "35":
                        theMoney = "11";
                        break;
                    case "45":
                        theMoney = "12";
                        break;
                    case "50":
                        theMoney = "13";
                        break;
                    case "100":
                        theMoney = "14";
                        break;

                    case "300":
                        theMoney = "15";
                        break;

                    case "350":
                        theMoney = "16";
                        break;

                    case "1000":
                        theMoney = "17";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 10://骏网
                switch (money)
                {
                    case "5":
                        theMoney = "44";
                        break;
                    case "6":
                        theMoney = "45";
                        break;
                    case "10":
                        theMoney = "46";
                        break;
                    case "15":
                        theMoney = "47";
                        break;
                    case "30":
                        theMoney = "48";
                        break;
                    case "50":
                        theMoney = "49";
                        break;
                    case "100":
                        theMoney = "50";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 11://网易
                switch (money)
                {
                    case "10":
                        theMoney = "232";
                        break;
                    case "15":
                        theMoney = "96";
                        break;
                    case "30":
                        theMoney = "97";
                        break;
                    case "50":
                        theMoney = "300";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 12://QQ点卡
                switch (money)
                {
                    case "5":
                        theMoney = "38";
                        break;
                    case "10":
                        theMoney = "39";
                        break;
                    case "15":
                        theMoney = "40";
                        break;
                    case "30":
                        theMoney = "41";
                        break;
                    case "60":
                        theMoney = "42";
                        break;
                    case "100":
                        theMoney = "43";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 13://征途
                switch (money)
                {
                    case "10":
                        theMoney = "18";
                        break;
                    case "15":
                        theMoney = "19";
                        break;
                    case "20":
                        theMoney = "20";
                        break;
                    case "25":
                        theMoney = "21";
                        break;
                    case "30":
                        theMoney = "22";
                        break;
                    case "50":
                        theMoney = "23";
                        break;

                    case "60":
                        theMoney = "24";
                        break;
                    case "100":
                        theMoney = "25";
                        break;
                    case "300":
                        theMoney = "26";
                        break;
                    case "468":
                        theMoney = "27";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }

                break;
            case 14://联通
                switch (money)
                {
                    case "20":
                        theMoney = "73";
                        break;
                    case "30":
                        theMoney = "74";
                        break;
                    case "50":
                        theMoney = "75";
                        break;
                    case "100":
                        theMoney = "76";
                        break;
                    case "300":
                        theMoney = "77";
                        break;
                    case "500":
                        theMoney = "78";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            // sendKb sends pay type 15 down its other branch, so this table is not reached from
            // there.
            case 15://电信
                switch (money)
                {
                    case "5":
                        theMoney = "187";
                        break;

                    case "10":
                        theMoney = "188";
                        break;
                    case "15":
                        theMoney = "189";
                        break;

                    case "20":
                        theMoney = "399";
                        break;
                    case "30":
                        theMoney = "400";
                        break;

                    case "1":
                        theMoney = "255";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 20://盛大互动
                switch (money)
                {
                    case "50":
                        theMoney = "396";
                        break;
                    case "100":
                        theMoney = "397";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 21://网新卡
                switch (money)
                {
                    case "15":
                        theMoney = "151";
                        break;

                    case "30":
                        theMoney = "152";
                        break;

                    case "50":
                        theMoney = "153";
                        break;

                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 22://盖娅
                switch (money)
                {
                    case "5":
                        theMoney = "154";
                        break;
                    case "10":
                        theMoney = "155";
                        break;
                    case "30":
                        theMoney = "156";
                        break;
                    case "100":
                        theMoney = "157";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            default:
                theMoney = "00";
                break;
        }
        return theMoney;
    }

    /// <summary>
    /// Sends the card through SendRequest as a signed GET and checks the reply's own signature
    /// before trusting its return code. Only pay types other than 15 are handled. For 15 no request
    /// is made and no PayState is stored, so the page simply renders again.
    /// </summary>
    private void SendQl()
    {
        PayModel payModel = (PayModel)Session["PayInfo"];
        PayListModel payListModel = new PayListModel();
        payListModel.id = payModel.payType;
        DataSet interfaceDs = PayListDLL.GetCardKEY(payListModel);
        // Merchant number and key for this pay type, held in locals that hide the fields of the
        // same names.
        string userid = interfaceDs.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        string key = interfaceDs.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
        string orderid = billNo;
        if (payModel.payType != 15)
        {
            string cardno = txtCardNo.Text.Trim();
            string cardpwd = txtPass.Text.Trim();
            string cardamount = dropMoney.SelectedValue.Trim();
            string webUrl = ViewState["host"].ToString() + "/Pay/721k/Callback.aspx";
            string memberid = "www.paysite.example";
            // typeid is the first two characters of the product code and productid is the whole
            // code. Pay type 4 with "10" gives "cm10", so typeid is "cm"; an unlisted pair gives
            // "00" for both.
            string typeid = QlMoneyType(payModel.payType, dropMoney.SelectedValue.Trim()).Substring(0, 2); //充值类型
            string productid = QlMoneyType(payModel.payType, dropMoney.SelectedValue.Trim()); //充值面额
            // Each value except userid and the amount is lowercased while formatting. The whole
            // string, key included, is lowercased again before hashing, so the key's case does not
            // affect the digest.
            string signsource = string.Format("userid={0}&orderid={1}&typeid={2}&productid={3}&cardno={4}&cardpwd={5}&money={6}&url={7}&keyvalue={8}"
                , userid
                , orderid.ToLower()
                , typeid.ToLower()
                , productid.ToLower()
                , cardno.ToLower()
                , cardpwd.ToLower()
                , cardamount
                , webUrl.ToLower()
                , key);
            string sign = FormsAuthentication.HashPasswordForStoringInConfigFile(signsource.ToLower(), "md5").ToLower();
            // Starts with '?' because SendRequest's GET branch appends this text directly to the
            // URL. The card number and password are lowercased before encoding, matching the form
            // that was signed.
            string postData = string.Format("?userid={0}&orderid={1}&typeid={2}&productid={3}&cardno={4}&cardpwd={5}&money={6}&url={7}&sign={8}&ext={9}"
                , userid
                , orderid.ToLower()
                , typeid.ToLower()
                , productid.ToLower()
                , HttpUtility.UrlEncode(cardno.ToLower())
                , HttpUtility.UrlEncode(cardpwd.ToLower())
                , cardamount
                , webUrl.ToLower()
                , sign
                , memberid.ToLower());

            string requestUrl = "http://tong.vips.yzch.net/sale.aspx";
            // SendRequest returns the exception message instead of throwing, so a network failure
            // arrives here as text and then fails the signature check below.
            string receivedStr = SendRequest(requestUrl, postData, "GET");
                                                                                                                                          
            // Appending "&&" makes sure there are at least three pieces, so indexes 1 and 2 exist
            // even for an empty or one-part reply. An empty reply yields an empty return code,
            // order id and sign.
            string[] responseParts = (receivedStr + "&&").Split('&'); //应答不足三段时其余为空，按数据验证错误处理
            // Each piece loses its name prefix through Replace, so "returncode=1" becomes "1". The
            // three pieces must arrive in this fixed order.
            string returncode = responseParts[0].Replace("returncode=", string.Empty);
            string returnorderid = responseParts[1].Replace("returnorderid=", string.Empty);
            string returnsign = responseParts[2].Replace("sign=", string.Empty);
            // Recomputes the reply signature from returncode, returnorderid and the key,
            // lowercased and hashed. It must equal the returned sign exactly, lowercase included.
            string compareSign = FormsAuthentication.HashPasswordForStoringInConfigFile(string.Format("returncode={0}&returnorderid={1}&keyvalue={2}", returncode, returnorderid, key).ToLower(), "md5").ToLower();
            PayStateInfoModel payStateInfo = new PayStateInfoModel();
            payStateInfo.gameName = labGameName.Text.Trim();
            payStateInfo.gameUserName = labGameUserName.Text.Trim();
            payStateInfo.price = decimal.Parse(dropMoney.SelectedValue);
            payStateInfo.cardNum = txtCardNo.Text.Trim();
            payStateInfo.cardPass = txtPass.Text.Trim();
            // On a mismatch the submission is marked failed before the return code is read.
            if (string.IsNullOrEmpty(compareSign) || compareSign != returnsign)
            {
                payStateInfo.state = "0";
                payStateInfo.errmsg = "提交失败：数据验证错误";
            }
            else
            {
                // Code 1 is accepted; the listed codes get their own messages, and any other code
                // gets the unknown-error text.
                switch (returncode)
                {
                    case "1":
                        payStateInfo.state = "1";
                        break;
                    case "5":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：IP验证错误";
                        break;
                    case "6":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：数字签名错误";
                        break;
                    case "7":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：无效的商户号";
                        break;
                    case "8":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：无效单据号";
                        break;
                    case "9":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：无效的产品类型ID";
                        break;
                    case "10":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：无效的产品ID";
                        break;
                    case "11":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：无效的卡";
                        break;
                    case "12":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：系统错误";
                        break;
                    case "13":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：产品维护";
                        break;
                    case "14":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：卡号已处理成功或正在处理中";
                        break;
                    case "15":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：卡号提交次数过多一张卡一天只能提交10次";
                        break;
                    case "16":
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：卡密已提交失败";
                        break;
                    default:
                        payStateInfo.state = "0";
                        payStateInfo.errmsg = "提交失败：-未知错误";
                     break;
                }
            }
            Session["PayState"] = payStateInfo;
            Response.Redirect("Result.aspx?OrderNo=" + billNo);
        }
    }

    /// <summary>
    /// Sends para to url by GET or POST and returns the body decoded as GB2312. A null or empty url
    /// returns null, and an empty method means GET. Failures inside the try blocks come back as the
    /// exception message rather than an exception, so callers only see text. A method other than
    /// GET or POST sends nothing and returns an empty string.
    /// </summary>
    public static string SendRequest(string url, string para, string method)
    {
        string strValue = "";
        if (url == null || url == "") return null;
        //接收服务器返回的内容
        //使用http请求方式
        if (method == null || method == "") method = "GET";
        if (method.ToUpper() == "GET")
        {
            try
            {

                //发送参数
                WebRequest request = System.Net.WebRequest.Create(url + para);
                request.Method = "GET";
                WebResponse response = request.GetResponse();
                //接收返回的内容
                Stream responseStream = response.GetResponseStream();
                // Reads the body in 512-byte chunks and decodes each chunk on its own before
                // appending it.
                Byte[] buffer = new Byte[512];
                int bytesRead = responseStream.Read(buffer, 0, 512);
                while (bytesRead > 0)
                {
                    System.Text.Encoding encode = System.Text.Encoding.GetEncoding("gb2312");
                    //解码
                    strValue += encode.GetString(buffer, 0, bytesRead);
                    bytesRead = responseStream.Read(buffer, 0, 512);
                }
                response.Close();
            }
            catch (Exception e)
            {
                // The exception message is returned as if it were the reply body.
                return e.Message;
            }
        }
        if (method.ToUpper() == "POST")
        {
            // 处理QueryString，去掉开始的"?"
            if (para.Length > 0 && para.IndexOf('?') == 0)
            {
                para = para.Substring(1);
            }
            //定义HttpWebRequest对象
            WebRequest request = System.Net.WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            StringBuilder postData = new StringBuilder();
            char[] separators = new char[] { '?', '=', '&' };
            byte[] byteArray = null;

            // 根据查询字符串，分段url encode，保留查询结构字符
            if (para != null)
            {
                // Walks the parameter string, URL-encoding each run of text between '?', '=' and
                // '&' in GB2312 while copying those separators unchanged. For example "a=b c&d=e"
                // becomes "a=b+c&d=e".
                int nPrevPos = 0;
                int nPos = 0;
                while (nPrevPos < para.Length)
                {
                    nPos = para.IndexOfAny(separators, nPrevPos);
                    if (nPos == -1)
                    {
                        postData.Append(HttpUtility.UrlEncode(para.Substring(nPrevPos, para.Length - nPrevPos), Encoding.GetEncoding("gb2312")));
                        break;
                    }
                    postData.Append(HttpUtility.UrlEncode(para.Substring(nPrevPos, nPos - nPrevPos), Encoding.GetEncoding("gb2312")));
                    postData.Append(para.Substring(nPos, 1));
                    nPrevPos = nPos + 1;
                }

                // After encoding the text is plain ASCII, so the default code page gives one byte
                // per character and ContentLength matches the body. Writing the body is outside
                // the try, so a connection failure here throws to the caller instead of coming
                // back as a message.
                byteArray = System.Text.Encoding.Default.GetBytes(postData.ToString());
                // 设置POST的数据类型和长度 
                request.ContentLength = byteArray.Length;
                // 获得请求流 
                Stream requestStream = request.GetRequestStream();
                // 向请求流中写入数据 
                requestStream.Write(byteArray, 0, byteArray.Length);
                requestStream.Close();
            }
            else
            {
                request.ContentLength = 0;
            }
            try
            {
                //发送参数
                WebResponse response = request.GetResponse();
                // 获得响应流 
                Stream responseStream = response.GetResponseStream();

                Byte[] buffer = new Byte[512];
                int bytesRead = responseStream.Read(buffer, 0, 512);
                while (bytesRead > 0)
                {
                    System.Text.Encoding encode = System.Text.Encoding.GetEncoding("gb2312");
                    //解码
                    strValue += encode.GetString(buffer, 0, bytesRead);
                    bytesRead = responseStream.Read(buffer, 0, 512);
                }
                response.Close();
                return strValue;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        // Reached after a successful GET, or for any other method, with strValue still empty.
        return strValue;
    }

    /// <summary>
    /// Product codes for SendQl. The entries match klMoneyType's table for table, with "00" for any
    /// unlisted pay type or face value.
    /// </summary>
    private string QlMoneyType(int payType, string money)
    {
        string theMoney = "";
        switch (payType)
        {
            case 2://搜狐
                switch (money)
                {
                    case "5":
                        theMoney = "sh5";
                        break;
                    case "10":
                        theMoney = "sh10";
                        break;
                    case "15":
                        theMoney = "sh15";
                        break;
                    case "30":
                        theMoney = "sh30";
                        break;
                    case "40":
                        theMoney = "sh40";
                        break;
                    case "100":
                        theMoney = "sh100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 3://九游
                switch (money)
                {
                    case "5":
                        theMoney = "jy57";
                        break;
                    case "10":
                        theMoney = "jy10";
                        break;
                    case "15":
                        theMoney = "jy15";
                        break;
                    case "20":
                        theMoney = "jy20";
                        break;
                    case "25":
                        theMoney = "jy25";
                        break;
                    case "30":
                        theMoney = "jy30";
                        break;
                    case "50":
                        theMoney = "jy50";
                        break;
                    case "100":
                        theMoney = "jy100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 4://神州行
                switch (money)
                {
                    case "10":
                        theMoney = "cm10";
                        break;
                    case "20":
                        theMoney = "cm20";
                        break;
                    case "30":
                        theMoney = "cm30";
                        break;
                    case "50":
                        theMoney = "cm50";
                        break;
                    case "100":
                        theMoney = "cm100";
                        break;
                    case "300":
                        theMoney = "cm300";
                        break;
                    case "500":
                        theMoney = "cm500";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 5://完美
                switch (money)
                {
                    case "15":
                        theMoney = "wm15";
                        break;
                    case "30":
                        theMoney = "wm30";
                        break;
                    case "50":
                        theMoney = "wm50";
                        break;
                    case "100":
                        theMoney = "wm100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 9://纵游
                switch (money)
                {
                    case "5":
                        theMoney = "sd5";
                        break;
                    case "10":
                        theMoney = "sd10";
                        break;
                    case "15":
                        theMoney = "sd15";
                        break;
                    case "25":
                        theMoney = "sd25";
                        break;
                    case "30":
                        theMoney = "sd30";
                        break;
                    case "35":
                        theMoney = "sd35";
                        break;
                    case "45":
                        theMoney = "sd45";
                        break;
                    case "50":
                        theMoney = "sd50";
                        break;
                    case "100":
                        theMoney = "sd100";
                        break;

                    case "300":
                        theMoney = "sd300";
                        break;

                    case "350":
                        theMoney = "sd350";
                        break;
                    case "1000":
                        theMoney = "sd1000";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 10://骏网
                switch (money)
                {
                    case "4":
                        theMoney = "jw4";
                        break;
                    case "5":
                        theMoney = "jw5";
                        break;
                    case "6":
                        theMoney = "jw6";
                        break;
                    case "10":
                        theMoney = "jw10";
                        break;
                    case "15":
                        theMoney = "jw15";
                        break;
                    case "30":
                        theMoney = "jw30";
                        break;
                    case "50":
                        theMoney = "jw50";
                        break;
                    case "100":
                        theMoney = "jw100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 11://网易
                switch (money)
                {
                    case "10":
                        theMoney = "wy10";
                        break;
                    case "15":
                        theMoney = "wy15";
                        break;
                    case "30":
                        theMoney = "wy30";
                        break;
                    case "50":
                        theMoney = "wy50";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 12://QQ点卡
                switch (money)
                {
                    case "5":
                        theMoney = "qq5";
                        break;
                    case "10":
                        theMoney = "qq10";
                        break;
                    case "15":
                        theMoney = "qq15";
                        break;
                    case "30":
                        theMoney = "qq30";
                        break;
                    case "60":
                        theMoney = "qq60";
                        break;
                    case "100":
                        theMoney = "qq100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 13://征途
                switch (money)
                {
                    case "10":
                        theMoney = "zt10";
                        break;
                    case "15":
                        theMoney = "zt15";
                        break;
                    case "20":
                        theMoney = "zt20";
                        break;
                    case "25":
                        theMoney = "zt25";
                        break;
                    case "30":
                        theMoney = "zt30";
                        break;
                    case "50":
                        theMoney = "zt50";
                        break;

                    case "60":
                        theMoney = "zt60";
                        break;
                    case "100":
                        theMoney = "zt100";
                        break;
                    case "300":
                        theMoney = "zt300";
                        break;
                    case "500":
                        theMoney = "zt500";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }

                break;
            case 14://联通
                switch (money)
                {
                    case "20":
                        theMoney = "cc20";
                        break;
                    case "30":
                        theMoney = "cc30";
                        break;
                    case "50":
                        theMoney = "cc50";
                        break;
                    case "100":
                        theMoney = "cc100";
                        break;
                    case "300":
                        theMoney = "cc300";
                        break;
                    case "500":
                        theMoney = "500";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }

                break;
            case 15://电信
                switch (money)
                {
                    case "5":
                        theMoney = "187";
                        break;

                    case "10":
                        theMoney = "188";
                        break;
                    case "15":
                        theMoney = "189";
                        break;

                    case "20":
                        theMoney = "399";
                        break;
                    case "30":
                        theMoney = "400";
                        break;

                    case "1":
                        theMoney = "255";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 20://盛大互动
                switch (money)
                {
                    case "10":
                        theMoney = "dx10";
                        break;
                    case "30":
                        theMoney = "dx30";
                        break;
                    case "50":
                        theMoney = "dx50";
                        break;
                    case "100":
                        theMoney = "dx100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 21://网新卡
                switch (money)
                {
                    case "15":
                        theMoney = "151";
                        break;

                    case "30":
                        theMoney = "152";
                        break;

                    case "50":
                        theMoney = "153";
                        break;

                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 22://盖娅
                switch (money)
                {
                    case "5":
                        theMoney = "gy5";
                        break;
                    case "10":
                        theMoney = "gy10";
                        break;
                    case "20":
                        theMoney = "gy20";
                        break;
                    case "30":
                        theMoney = "gy30";
                        break;
                    case "50":
                        theMoney = "gy50";
                        break;
                    case "100":
                        theMoney = "gy100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            case 24://纵游
                switch (money)
                {
                    case "5":
                        theMoney = "zy5";
                        break;
                    case "10":
                        theMoney = "zy10";
                        break;
                    case "15":
                        theMoney = "zy15";
                        break;
                    case "20":
                        theMoney = "zy20";
                        break;
                    case "30":
                        theMoney = "zy30";
                        break;
                    case "50":
                        theMoney = "zy50";
                        break;
                    case "100":
                        theMoney = "zy100";
                        break;
                    default:
                        theMoney = "00";
                        break;
                }
                break;
            default:
                theMoney = "00";
                break;
        }
        return theMoney;
    }
}
