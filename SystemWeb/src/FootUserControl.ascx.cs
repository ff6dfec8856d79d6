/*
 * Runs only on the first GET of the host page: it loads the site name and domain from SysBLL into
 * the protected fields that the footer markup reads, and fills the support label with fixed HTML.
 * On a postback a new control instance keeps both fields as empty strings, because the fields are
 * set only inside the !IsPostBack branch.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class FootUserControl : System.Web.UI.UserControl
{
    #region 全局变量
    /// <summary>
    /// 网站名称
    /// </summary>
    protected string siteName = "";
    /// <summary>
    /// 网站域名
    /// </summary>
    protected string siteUrl = "";
    #endregion

    #region 页面加载
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GetSiteName();
            GetSiteUrl();

            labSupport.Text = "技术支持：<a href=\"http://www.velvoro.cc\" target=\"_blank\"><span style=\"color: #000000\">星辰科技</span> </a>";
        }
    }
    #endregion

    #region 获取网站名称
    /// <summary>
    /// 获取网站名称
    /// </summary>
    private void GetSiteName()
    {
        siteName = SystemBLL.Sys.SysBLL.getSiteName();
    }
    #endregion

    #region 获取网站域名
    /// <summary>
    /// 获取网站域名
    /// </summary>
    private void GetSiteUrl()
    {
        siteUrl = SystemBLL.Sys.SysBLL.getSiteURL();
    }
    #endregion
}
