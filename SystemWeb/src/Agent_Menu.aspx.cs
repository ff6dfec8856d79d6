/*
 * Supplies the header values for the menu frame: the agent's login name and display name from the
 * session set at login, plus the site name and site address from system settings. The values are
 * read only on the first load, so on a postback these fields keep their empty defaults.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.Game;
using SystemBLL.Sys;
using SystemModel.Agent;
using SystemBLL.Agent;

public partial class Agent_Menu : System.Web.UI.Page
{
    int agentID = 0;
    /// <summary>
    /// These fields are protected so the page markup can read them when rendering.
    /// </summary>
    protected string agentName = "";
    protected string name = "";
    protected string siteName = "";
    protected string siteUrl = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            agentName = Session["agentName"].ToString();
            name = Session["name"].ToString();

            GetSiteName();
            GetSiteUrl();
        }
    }

    private void CheckUser()
    {
        try { agentID = Convert.ToInt32(Session["agentID"].ToString()); }
        catch { Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>"); Response.End(); return; }
    }

    /// <summary>
    /// 站点名称
    /// </summary>
    private void GetSiteName()
    {
        siteName = SysBLL.getSiteName();
    }


    /// <summary>
    /// 站点域名
    /// </summary>
    private void GetSiteUrl()
    {
        siteUrl = SysBLL.getSiteURL();
    }

}
