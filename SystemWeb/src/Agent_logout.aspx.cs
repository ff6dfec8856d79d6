/*
 * Logs out every role at once by clearing the agent, user and admin ids from the session, then
 * writes a script that closes the browser window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Agent_logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["agentID"] = null;
        Session["userID"] = null;
        Session["adminID"] = null;
        Response.Write("<script>window.opener = window; window.self.close();</script>");
    }
}
