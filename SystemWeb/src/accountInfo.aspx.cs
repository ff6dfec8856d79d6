/*
 * Shows the logged-in user's account details: on the first request it checks the session, loads
 * the user row by id and copies its columns into public string fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class UserApp_accountInfo : System.Web.UI.Page
{
    private int userID = 0;
    public string username = string.Empty;
    public string realname = string.Empty;
    public string qq = string.Empty;
    public string telphone = string.Empty;
    public string bankname = string.Empty;
    public string bankcard = string.Empty;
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
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            // Response.End stops the request, so InitData does not run without a user id.
            Response.End();
        }
    }
    private void InitData()
    {
        try
        {
            SystemModel.User.UserInfoModel model = new SystemModel.User.UserInfoModel();
            model.id = userID;
            DataSet ds = SystemBLL.User.UserInfoBLL.GetUser(model);
            username = ds.Tables["ds"].Rows[0]["userName"].ToString();
            // realname is read from the bankUser column and bankname is trimmed; the other fields
            // are copied as stored.
            realname = ds.Tables["ds"].Rows[0]["bankUser"].ToString();
            qq = ds.Tables["ds"].Rows[0]["qq_msn"].ToString();
            telphone = ds.Tables["ds"].Rows[0]["tel"].ToString();
            bankname = ds.Tables["ds"].Rows[0]["bankType"].ToString().Trim();
            bankcard = ds.Tables["ds"].Rows[0]["bankCard"].ToString();
        }
        catch
        {
            // A missing row or column throws here, leaving any fields not yet assigned empty and
            // showing only an alert.
            Response.Write("<script>alert('参数错误！');</script>");
        }
    }
}
