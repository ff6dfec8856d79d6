/*
 * Only checks that the session holds a user id and copies it into userID for the markup; otherwise
 * it writes a script that alerts and sends the top window to ../Default.aspx, then ends the
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using SystemComm;

public partial class UserApp_Default : System.Web.UI.Page
{
    protected int userID = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
    }
    private void CheckUser()
    {
        try
        {
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
}
