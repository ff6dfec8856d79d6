/*
 * Lists agent reckoning records for administrators, twenty per page. It loads the full set and
 * binds one page of it, while the pager receives the total row count.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.User;
using SystemBLL.User;
using System.Data;
using SystemBLL.Order;
using SystemComm;
using Aspose;
using Aspose.Cells;

public partial class admin_admin_AgentReckoning : BasePage
{
    int pageindex = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // TryParse sets pageindex to 0 when parsing fails, so a missing or non-numeric pageindex
        // becomes page 1.
        if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        if (!IsPostBack)
        {
            SystemModel.Sys.ReckoningModel model = new SystemModel.Sys.ReckoningModel();
            DataSet ds = SystemBLL.Sys.ReckoningBLL.GetAgentReckoningList(model);
            DataTable dt = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            ListPage.RecordCount = ds.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
