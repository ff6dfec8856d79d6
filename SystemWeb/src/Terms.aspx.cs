/*
 * Reads the site name once on first load into siteName.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL;

public partial class Terms : System.Web.UI.Page
{
    protected string siteName = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.GetSiteName();
        }
    }

    /// <summary>
    /// 获取网站名
    /// </summary>
    private void GetSiteName()
    {
        // Not re-read on postback; siteName stays empty then.
        siteName = SystemBLL.Sys.SysBLL.getSiteName();
    }
}
