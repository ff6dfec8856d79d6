/*
 * Lets an admin open the agent area as a chosen agent: it copies the query-string ID and name into
 * Session, sets a fixed display name and empty list values, and redirects to the agent main page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL;
using SystemModel;
using SystemComm;

public partial class admin_admin_GoAgent : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        SystemModel.Agent.AgentInfoModel model = new SystemModel.Agent.AgentInfoModel();
        // A missing ID or name parameter throws here, before any session value after it is set.
        Session["agentID"] = Request.QueryString["ID"].Trim();
        Session["agentName"] = Request.QueryString["name"].Trim();
        Session["name"] = "管理员";
        Session["listIP"] = "";
        Session["listTime"] = "";

        // With an HTTP_VIA header, X-Forwarded-For is preferred and REMOTE_ADDR is the fallback.
        if (Request.ServerVariables["HTTP_VIA"] != null)
        {
            model.listIP = (Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.ServerVariables["REMOTE_ADDR"]).ToString();
        }
        else
        {
            model.listIP = Request.ServerVariables["REMOTE_ADDR"].ToString();
        }

       Response.Redirect("../agent/main.aspx");
    }
}
