/*
 * Admin report page that acts only when the query string carries a numeric type. It asks
 * ClearingRecordBLL for payment statistics of that type and binds one 20-row page of the result to
 * a repeater. The pager is given the full row count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemComm;

public partial class admin_admin_PayStatistics : BasePage
{
    private int pageindex = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        // A missing or unparsable page index leaves TryParse's output at 0, so the page falls back
        // to 1. For example, pageindex=abc shows page 1.
        if (!int.TryParse(Request["pageindex"],out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        int type = 0;
        if (int.TryParse(Request.QueryString["type"],out type))
        {
            SystemModel.Sys.ClearingRecordModel statisticsEntity = new SystemModel.Sys.ClearingRecordModel();
            statisticsEntity.types = type;
            DataSet dsList = SystemBLL.Sys.ClearingRecordBLL.PayStatistics(statisticsEntity);
            DataTable dt = Pager.GetPagedTable(dsList.Tables[0], pageindex, 20);
            // The count comes from the unpaged table so the pager can work out how many pages
            // exist.
            this.ListPage.RecordCount = dsList.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
