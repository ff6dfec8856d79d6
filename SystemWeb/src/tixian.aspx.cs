/*
 * Admin list of unpaid withdrawals from GetNoPayTxList, shown 20 rows per page by the pageindex
 * request value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL;
using SystemModel;
using SystemComm;

public partial class admin_admin_tixian : BasePage
{
    private int pageindex = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // A failed parse leaves 0, so a missing or non-numeric pageindex falls back to page 1.
        if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        if (!IsPostBack)
        {
            DataSet ds = SystemBLL.Sys.ReckoningBLL.GetNoPayTxList();
            DataTable dti = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            // The total row count drives the pager, while only the sliced page is bound.
            ListPage.RecordCount = ds.Tables[0].Rows.Count;
            repList.DataSource = dti;
            repList.DataBind();
        }
    }
}
