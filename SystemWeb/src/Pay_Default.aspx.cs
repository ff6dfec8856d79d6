/*
 * Shows the games for a group chosen in the query string, along with the site name and address. On
 * the first request each query-string value is stored in ViewState["type"], and InitData binds
 * Games to GameInfoDLL.GetShareList for that group. GetSiteName and GetSiteUrl then fill the
 * protected fields from SysBLL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;

using SystemModel.Game;
using SystemBLL.Game;
using SystemBLL.Sys;

public partial class Pay_Default : System.Web.UI.Page
{
    int userID = 0;
    protected string title = "";
    protected string siteName = "";
    protected string siteUrl = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string[] keys = Request.QueryString.AllKeys;

            // InitData runs once per key, so with several keys the list ends up bound to the last
            // value. With no keys it never runs and Games stays unbound.
            foreach (string key in keys)
            {
                try
                {
                    ViewState["type"] = Request.QueryString[key].Trim();

                    InitData();
                }
                catch
                {
                    // Only a script is written here, so the loop and both site lookups still run.
                    Response.Write("<script>alert('参数错误！');location.href = '../Default.aspx';</script>");
                }
            }

            //获取网站名称
            GetSiteName();
            //获取网站域名
            GetSiteUrl();
        }
    }

    #region 初始化数据
    private void InitData()
    {
        GameInfoModel gameModel = new GameInfoModel();
        // The group id is passed as the raw trimmed query value.
        gameModel.groupid = ViewState["type"].ToString();
        Games.DataSource = GameInfoDLL.GetShareList(gameModel);
        Games.DataBind();
    }
    #endregion

    #region 网站名称
    /// <summary>
    /// 网站名称
    /// </summary>
    private void GetSiteName()
    {
        siteName = SysBLL.getSiteName();
    }
    #endregion

    #region 网站域名
    /// <summary>
    /// 网站域名
    /// </summary>
    private void GetSiteUrl()
    {
        siteUrl = SysBLL.getSiteURL();
    }
    #endregion
}
