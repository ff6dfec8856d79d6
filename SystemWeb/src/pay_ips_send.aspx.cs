/*
 * Builds a hidden HTML form that posts an order to a payment gateway and submits itself from the
 * browser. The merchant code and key come from interface record 13. The bill number, amount and a
 * bank-type letter come from the query string. It signs Billno, Amount, Date and Currency_Type
 * with the key using lowercase MD5. Return and error URLs are built on the current host so the
 * gateway can send the buyer back. The whole form plus a short auto-submit script is written
 * straight to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Order;
using SystemBLL.Sys;
using SystemModel.Order;
using SystemModel.Sys;

public partial class Pay_ips_Send : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewState["host"] = (Request.Url.Port == 80) ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;
        InterfaceModel im = new InterfaceModel();
        im.id = 13;
        DataSet ds = InterfaceBLL.GetList(im);
        string url = "https://pay.ips.com.cn/ipayment.aspx";
        
        string Mer_code = ds.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
        string sKey = ds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();

        // billNo, money and type are all required; a missing one throws when Trim is called.
        string Billno = Request.QueryString["billNo"].Trim();
        // Math.Round on a decimal uses banker's rounding and never adds digits: "10.005" becomes
        // "10.00", while "10.5" stays "10.5" and "10" stays "10". The signature below uses this
        // exact string.
        string Amount = Convert.ToString(Math.Round(decimal.Parse(Request.QueryString["money"].Trim()), 2));
        // This is the server's local date in yyyyMMdd form, and it goes into both the form and the
        // signature.
        string Date = DateTime.Now.ToString("yyyyMMdd");
        string Currency_Type = "RMB";
        string Gateway_Type = "01";
        string Lang = "GB";
        // Merchanturl and ServerUrl both point to the return page on this host; FailUrl and
        // ErrorUrl share one error page.
        string Merchanturl = ViewState["host"].ToString() + "/Pay/ips/Return.aspx";
        string FailUrl = ViewState["host"].ToString() + "/Pay/721k/ErrPage.aspx";
        string ErrorUrl = ViewState["host"].ToString() + "/Pay/721k/ErrPage.aspx";
        string Attach = "www.velvoro.cc";
        // Unlike the other inputs, this one is read from posted form data rather than from the
        // query string.
        string DispAmount = Request.Form["DispAmount"];
        string OrderEncodeType = "0";
        string RetEncodeType = "12";
        string Rettype = "0";
        string ServerUrl = ViewState["host"].ToString() + "/Pay/ips/Return.aspx";
        // The signed string is Billno, Amount, Date, Currency_Type and sKey joined in that order
        // with no separators, hashed and then lowercased.
        string SignMD5 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Billno + Amount + Date + Currency_Type + sKey, "MD5").ToLower();



        string Bankco = "";
        // Maps the type letter to the Bankco code sent in the form. Letters p and q give the same
        // code, and any other letter leaves Bankco empty.
        switch (Request.QueryString["type"].Trim())
        {
            case "a":
                Bankco = "00004";   //00004
                break;
            case "b":
                Bankco = "00021";   //00021
                break;
            case "c":
                Bankco = "00017";   //00017
                break;
            case "d":
                Bankco = "00003";   //00003
                break;
            case "e":
                Bankco = "00050";   //00050
                break;
            case "f":
                Bankco = "00005";   //00005
                break;
            case "g":
                Bankco = "00016";   //00016
                break;
            case "h":
                Bankco = "979";     //979
                break;
            case "i":
                Bankco = "00013";   //00013
                break;
            case "j":
                Bankco = "00057";   //00057
                break;
            case "k":
                Bankco = "00087";   //00087
                break;
            case "l":
                Bankco = "00095";   //00095
                break;
            case "m":
                Bankco = "00041";   //00041
                break;
            case "n":
                Bankco = "00096";   //00096
                break;
            case "o":
                Bankco = "00054";   //00054
                break;
            case "p":
                Bankco = "00023";       //00023
                break;
            case "q":
                Bankco = "00023";   //00023
                break;
            case "r":
                Bankco = "00051";   //00051
                break;
            case "s":
                Bankco = "00083";   //00083
                break;
            case "t":
                Bankco = "00052";   //00052
                break;
            default:
                Bankco = "";
                break;
        }


        // Values that come from the request or the URL are attribute-encoded; constants, the
        // stored merchant code and the computed signature are written as they are.
        String hidden = "<form name=\"frm1\" id=\"frm1\" method=\"post\" action=\"" + url + "\">";
        hidden = hidden + "<input type=\"hidden\" name=\"Mer_code\" value=\"" + Mer_code + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Billno\" value=\"" + HttpUtility.HtmlAttributeEncode(Billno) + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Amount\" value=\"" + Amount + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Date\" value=\"" + Date + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Currency_Type\" value=\"" + Currency_Type + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Gateway_Type\" value=\"" + Gateway_Type + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Lang\" value=\"" + Lang + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Merchanturl\" value=\"" + HttpUtility.HtmlAttributeEncode(Merchanturl) + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"FailUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(FailUrl) + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"ErrorUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(ErrorUrl) + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Attach\" value=\"" + Attach + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"DispAmount\" value=\"" + HttpUtility.HtmlAttributeEncode(DispAmount) + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"OrderEncodeType\" value=\"" + OrderEncodeType + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"RetEncodeType\" value=\"" + RetEncodeType + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"Rettype\" value=\"" + Rettype + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"ServerUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(ServerUrl) + "\" />";
        hidden = hidden + "<input type=\"hidden\" name=\"SignMD5\" value=\"" + SignMD5 + "\" />";

        // DoCredit is always sent as 1.
        hidden = hidden + "<input type=\"hidden\" name=\"DoCredit\" value=\"1\" />";

        hidden = hidden + "<input type=\"hidden\" name=\"Bankco\" value=\"" + Bankco + "\" />";

        hidden = hidden + "</form>";
        // The script submits frm1 after 100 ms, so the browser posts to the gateway without the
        // user clicking anything.
        hidden = hidden + "<script type=\"text/javascript\" language=\"javascript\">setTimeout(\"document.getElementById('frm1').submit();\",100);</script>";

        Response.Write(hidden);
    }
    }
