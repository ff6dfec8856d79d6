/*
 * Loads the admin merchant list after CheckAdmin. It fetches every user through UserInfoBLL with
 * an empty UserInfoModel, binds one 20-row page to the repeater, and gives the pager the total row
 * count.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using SystemModel.User;
using SystemBLL.User;

/// <summary>
/// 商户列表 (~/admin/admin_UserList.aspx)：admin_UserInfo 保存后回到这里。
/// </summary>
public class admin_UserList : BasePage
{
    protected Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
    private int pageindex = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // A missing, non-numeric or zero pageindex becomes page 1, while a negative value that
        // parses is kept as it is.
        if (!int.TryParse(Request["pageindex"], out pageindex) || pageindex == 0)
        {
            pageindex = 1;
        }
        if (!IsPostBack)
        {
            DataSet ds = UserInfoBLL.SearchUserList(new UserInfoModel());
            DataTable dt = SystemComm.Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            ListPage.RecordCount = ds.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
