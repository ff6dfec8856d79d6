/*
 * Admin page that lists merchants' money information. The first GET loads it with an empty model,
 * and the search button reloads it filtered by the entered merchant name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL.User;
using SystemModel.User;

public class admin_admin_UserSettlement : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected TextBox txtUser;
    protected Button btn_Search;
    protected Repeater repList;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    private void InitData()
    {
        SystemModel.User.UserInfoModel model = new SystemModel.User.UserInfoModel();
        // No filter fields are set on the model for this initial load.
        DataSet ds = SystemBLL.User.UserInfoBLL.GetMoneyInfo(model);
        repList.DataSource = ds;
        repList.DataBind();
    }
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        if (txtUser.Text.Trim() == "")
        {
            // With "goback" as the target, ShowMessage shows the empty-name notice.
            ShowMessage("goback", "商户名不能为空", 2500);
        }
        SystemModel.User.UserInfoModel model = new SystemModel.User.UserInfoModel();
        // The trimmed name is the only filter passed to GetMoneyInfo.
        model.userName = txtUser.Text.Trim();
        DataSet ds = SystemBLL.User.UserInfoBLL.GetMoneyInfo(model);
        repList.DataSource = ds;
        repList.DataBind();
    }
}
