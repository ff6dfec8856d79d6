/*
 * Logs out any kind of user by clearing the user, agent and admin IDs from session, then alerts
 * and sends the browser to Default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class LoginOut : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With these set to null, the CheckUser methods on the agent pages throw on ToString
            // and send the browser back to login.
            Session["userID"] = null;
            Session["agentID"] = null;
            Session["adminID"] = null;
            Response.Write("<script>alert('已成功退出！');location.href = 'Default.aspx';</script>");
        }
    }
}
