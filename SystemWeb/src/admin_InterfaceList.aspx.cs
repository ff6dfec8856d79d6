/*
 * Admin page that lists the payment interface channels 20 rows at a time. The page number comes
 * from the "pageindex" request value. The full result set is fetched, and Pager cuts out the
 * requested page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Game;
using SystemBLL.Game;
using SystemComm;
using Wuqi.Webdiyer;		//分页用

/// <summary>
/// 查询接口通道
/// </summary>
public partial class admin_admin_InterfaceList : BasePage
{
    private int pageindex = 0;  //当前第几页

    protected void Page_Load(object sender, EventArgs e)
    {
        
        CheckAdmin();
        // A missing or non-numeric value leaves pageindex at 0, which becomes 1. A parsed 0 is
        // kept as 0.
        if (!int.TryParse(Request["pageindex"], out pageindex))
        {
            if (pageindex ==0)
            {
                pageindex = 1;
            }
        }
        if (!IsPostBack)
        {
            PayListModel model = new PayListModel();
            DataSet ds = PayListDLL.GetInterfaceInfo(model);
            DataTable dt = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            // The pager gets the total row count of the unpaged table, so it can work out how many
            // pages there are.
            ListPage.RecordCount = ds.Tables[0].Rows.Count;   //设置数据行数
            this.repList.DataSource = dt;
            this.repList.DataBind();
        }
    }
}
