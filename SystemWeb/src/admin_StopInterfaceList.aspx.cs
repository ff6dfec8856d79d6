/*
 * Lists stopped-interface records for administrators, twenty per page. The full set is loaded on
 * each first load and one page is cut from it. The pager gets the total row count to draw its page
 * links.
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
using SystemModel.Game;
using SystemBLL.Game;

public partial class admin_admin_StopInterfaceList : BasePage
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
            PayListModel model = new PayListModel();
            DataSet ds = PayListDLL.GetStopInterfaceInfo(model);
            DataTable dt = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            ListPage.RecordCount = ds.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
