/*
 * Admin page that lists locked users 20 rows at a time. It fetches every user whose state is
 * false, then shows the page named by the "pageindex" request value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.User;
using SystemBLL.User;
using SystemComm;
using Wuqi.Webdiyer;		//分页用
/// <summary>
/// 查询被锁用户
/// </summary>
public partial class admin_admin_LockedUserList : BasePage
{
    private int pageindex = 0;  //当前第几页
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // For example, "abc" or no value gives 0 here, which is then set to 1.
        if (!int.TryParse(Request["pageindex"], out pageindex))
        {
            if (pageindex == 0)
            {
                pageindex = 1;
            }
        }
        if (!IsPostBack)
        {
            UserInfoModel model = new UserInfoModel();
            // A state of false selects the locked users for the search.
            model.state = false ;
           
           
            //查询所有被锁的用户信息
            DataSet ds = UserInfoBLL.SearchUserList(model);
            DataTable dt = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            // The total row count comes from the full result, not from the 20-row slice.
            ListPage.RecordCount = ds.Tables[0].Rows.Count;   //设置数据行数
            this.repList.DataSource = dt;
            this.repList.DataBind();

        }
    }
}
