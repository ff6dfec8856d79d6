/*
 * Shows two template lists for the signed-in user on first load. Repeater1 binds the first table
 * from TemplateBLL, and Repeater2 binds the first table from TemplateSQLBLL, both keyed by userID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class UserApp_serverConfigInfoList : System.Web.UI.Page
{
    private int userID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    private void CheckUser()
    {
        try
        {
            // A missing session entry makes ToString throw, so the catch sends the top frame to
            // ../Default.aspx and ends the response.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 加载配置文件列表
    /// </summary>
    private void InitData()
    {
        System.Data.DataSet ds1 = SystemBLL.Template.TemplateBLL.Get_SQLTEM_TEM_List(userID);
        Repeater1.DataSource = ds1.Tables[0];
        Repeater1.DataBind();

        System.Data.DataSet ds2 = SystemBLL.Template.TemplateSQLBLL.Get_SQLTEM_TEM_List(userID);
        Repeater2.DataSource = ds2.Tables[0];
        Repeater2.DataBind();
    }
}
