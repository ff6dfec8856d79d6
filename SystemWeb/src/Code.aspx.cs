/*
 * Serves a JavaScript snippet, not HTML, that other pages can include to show a clickable recharge
 * banner. The query picks the banner image and the user ID placed in the pay link. The snippet
 * then loads a second script from the same host.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.User;
using SystemBLL.User;
using SystemBLL.Template;
using SystemModel.Template;

public partial class Pay_Code : System.Web.UI.Page
{
    /// <summary>
    /// These defaults remain when the query lacks the values: banner 1 and user 0.
    /// </summary>
    private string id = "1";
    private string uid = "0";


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                id = Request.QueryString["id"].Trim();
                uid = Request.QueryString["uid"].Trim();
            }
            catch
            {
                Response.Write("<script>alert('参数错误！');location.href = '../Default.aspx';</script>");
            }
            InitData();
        }
    }

    private void InitData()
    {

        string imagePath = "";

        // Only ids 1 to 3 pick an image. Any other id leaves the path empty, so the img points at
        // the pay folder itself.
        switch (id)
        {
            case "1": imagePath = "image/ad1.jpg"; break;
            case "2": imagePath = "image/ad2.jpg"; break;
            case "3": imagePath = "image/ad3.jpg"; break;
        }

        // On port 80 the bare host is used; otherwise Authority keeps the port, e.g.
        // "example.com:8080".
        string host = Request.Url.Port == 80 ? Request.Url.Host : Request.Url.Authority;
        Response.Write("document.write(\"<div id='floatimg' style='Z-INDEX: 100; WIDTH: 250px; HEIGHT: 160px;'>\");\r\n");
        Response.Write("document.write(\"<a title='点击充值' href='http://" + host + "/pay/?id=" + uid + "' target='_blank'>\");\r\n");
        Response.Write("document.write(\"<img src='http://" + host + "/pay/" + imagePath + "' border='0'></a>\");\r\n");
        Response.Write("document.write(\"</div>\");\r\n");
        // The closing tag is split so the browser does not end the enclosing script block early
        // when it meets the literal text.
        Response.Write("document.write(\"<script src='http://" + host + "/pay/ScriptCode.aspx'></scr\" + \"ipt>\");");
        // Response.End stops page processing, so no page markup follows the script.
        Response.End();

    }
}
