/*
 * Lists per-agent user counts for administrators, twenty rows per page. GetAgentUserCount returns
 * the whole table, and Pager.GetPagedTable cuts out the requested page from it. ListPage gets the
 * full row count so it can draw its page links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Agent;
using SystemBLL.Agent;
using SystemComm;

public partial class admin_admin_AgentUserStatistics : BasePage
{ private int pageindex = 0; 
    #region

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        //链接地址
        if (!Int32.TryParse(Request["pageindex"], out pageindex))
        {
            // If pageindex is missing or not a number, TryParse leaves 0 here, so page 1 is shown.
            if (pageindex == 0)
            {
                pageindex = 1;
            }
        }
        if (!IsPostBack)
        {
            DataSet ds = AgentInfoBLL.GetAgentUserCount();

            DataTable pagedTable = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);

            ListPage.RecordCount = ds.Tables[0].Rows.Count;

            repList.DataSource = pagedTable;
            repList.DataBind();
        }
    }
    #endregion
}
