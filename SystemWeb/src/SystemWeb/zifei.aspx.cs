/*
 * Fee page. On every request, postbacks included, it checks the host with Checks.CheckView; when
 * the check fails it clears the admin session and ends the response with a denial. Otherwise it
 * loads the site name and domain into protected fields for the markup. The header and footer user
 * controls declared on the page run their own Page_Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.Sys;
using SystemModel.Admin;
using SystemModel.Sys;
using SystemComm;
using SystemModel.User;
using SystemBLL.User;

namespace SystemWeb
{
    /// <summary>
    /// 资费页面
    /// </summary>
    public partial class zifei : System.Web.UI.Page
    {
        /// <summary>
        /// 网站名称
        /// </summary>
        protected string siteName = "";
        /// <summary>
        /// 网站域名
        /// </summary>
        protected string siteUrl = "";

        #region 页面加载
        /// <summary>
        /// 载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!Checks.CheckView(Request.Url.Host))
            {
                Session["adminID"] = null;
                Response.Write("无权访问！");
                // Response.End stops the request here, so the site name and URL are not loaded for
                // a rejected host.
                Response.End();
            }

            GetSiteName();
            GetSiteUrl();
        }
        #endregion

        #region 获取网站名称
        /// <summary>
        /// 获取网站名称
        /// </summary>
        private void GetSiteName()
        {
            siteName = SysBLL.getSiteName();
        }
        #endregion

        #region 获取网站域名
        /// <summary>
        /// 获取网站域名
        /// </summary>
        private void GetSiteUrl()
        {
            siteUrl = SysBLL.getSiteURL();
        }
        #endregion
    }
}
