/*
 * Admin news list that fetches every row from GetAdminList with agentID and typeID set to 0, then
 * shows 20 rows of it per page, chosen by the pageindex request value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL;
using SystemModel;
using SystemComm;

public partial class admin_admin_NewsList : BasePage
{
    private int pageindex = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // TryParse sets 0 on failure, so a missing or non-numeric pageindex falls back to page 1.
        if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        if (!IsPostBack)
        {
            SystemModel.Sys.NewsInfoModel newsModel = new SystemModel.Sys.NewsInfoModel();
            newsModel.agentID = 0;
            newsModel.typeID = 0;

            DataSet newsData = SystemBLL.Sys.NewsInfoBLL.GetAdminList(newsModel);
            // The full result is loaded and sliced in memory; RecordCount uses the total row count
            // so the pager knows how many pages exist.
            DataTable dt = Pager.GetPagedTable(newsData.Tables[0], pageindex, 20);
            ListPage.RecordCount = newsData.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
