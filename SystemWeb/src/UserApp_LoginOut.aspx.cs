/*
 * On a plain GET, logs out by clearing the user, agent and admin ids from the session, then alerts
 * and sends the browser to ../Default.aspx; other session keys stay in place.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class UserApp_LoginOut : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Session["userID"] = null;
            Session["agentID"] = null;
            Session["adminID"] = null;

            Response.Write("<script>alert('已成功退出！');location.href = '../Default.aspx';</script>");
        }
    }
}
