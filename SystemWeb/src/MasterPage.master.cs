/*
 * On every page load, reads the logged-in user's id from the session into userID. If the session
 * value is absent or not an integer, it alerts a login timeout, sends the top window to
 * ../Default.aspx and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL;
using SystemBLL.Sys;
using SystemModel.Sys;

public partial class UserApp_MasterPage : System.Web.UI.MasterPage
{
    protected int userID=0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
    }
    /// <summary>
    /// 检查用户是否登陆
    /// </summary>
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
