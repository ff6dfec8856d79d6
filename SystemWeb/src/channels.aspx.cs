/*
 * Shows the logged-in user's payment channel list. Page_Load checks the session userID, and on
 * first load InitData asks GetUserPayList for that user with status -1. It then binds the table
 * named ds to a repeater.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL.Game;
using SystemModel.Game;

public partial class UserApp_channels : System.Web.UI.Page
{
    int userID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    private void CheckUser()
    {
        try
        {
            // A missing or non-numeric session userID ends the response with a timeout alert that
            // sends the top window to ../Default.aspx.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
    //加载页面数据
    private void InitData()
    {
        PayListModel gameModel = new PayListModel();
        gameModel.status = -1;
        gameModel.userID = userID;
        var ds = PayListDLL.GetUserPayList(gameModel);

        Repeater1.DataSource = ds.Tables["ds"];
        Repeater1.DataBind();
    }
}
