/*
 * Checks for a logged-in session on every request, then on the first load reads the t query value
 * into the public gt field, defaulting to 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
	

public partial class UserApp_AddServerConfigInfoPage : System.Web.UI.Page
{
    public int gt;
    protected int userID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            string t = Request["t"];
            // An empty value or one that fails the single-character pattern falls back to 1
            // instead of being parsed.
            if (string.IsNullOrEmpty(t) || !Regex.IsMatch(t, "^[1,2]$"))
            {
                gt = 1;
            }
            else
            {
                gt = int.Parse(t);
            }

        }

    }
    /// <summary>
    /// 判断是否登陆
    /// </summary>
    private void CheckUser()
    {
        try
        {
            // A missing session entry makes ToString throw, which routes into the timeout branch.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
}
