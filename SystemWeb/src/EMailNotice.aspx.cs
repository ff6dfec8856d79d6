/*
 * Loads the signed-in user's three notification settings from UserApp_GetUser into public string
 * fields on first load. Both a missing session and an empty user lookup end the response with the
 * same timeout alert and a redirect to the site root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL;
using System.Data;

public partial class UserApp_EMailNotice : System.Web.UI.Page
{
    private int userID = 0;
    public string duizhang = string.Empty;
    public string jiesuan = string.Empty;
    public string djemail = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.CheckUser();
            InitData();
        }
    }

    private void CheckUser()
    {
        try
        {
            // A missing session value makes ToString throw, which lands in the catch; Response.End
            // then stops the request, so InitData never runs with userID 0.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        DataSet ds = SystemBLL.User.UserInfoBLL.UserApp_GetUser(userID);
        // Only the first row is read; no row is treated the same way as an expired login.
        if (ds.Tables[0].Rows.Count > 0)
        {
            duizhang = ds.Tables[0].Rows[0]["duizhang"].ToString ();
            jiesuan = ds.Tables[0].Rows[0]["jiesuan"].ToString();
            djemail = ds.Tables[0].Rows[0]["djemail"].ToString();
        }
        else
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
}
