/*
 * Admin list of news items with agentID 0 and typeID 4. On the first load they are loaded whole
 * and cut into pages of 20 by Pager, with the page number taken from the pageindex request value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using SystemModel;
using SystemBLL;
using SystemComm;

public partial class admin_admin_SysNewsList : BasePage
{
    protected HtmlForm myform;
    protected Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
    private int pageindex = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // TryParse sets pageindex to 0 on failure, so a missing or non-numeric value falls back to
        // 1. An explicit "0" parses and stays 0.
        if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        if (!Page.IsPostBack)
        {

            SystemModel.Sys.NewsInfoModel infoEntity = new SystemModel.Sys.NewsInfoModel();
            infoEntity.agentID = 0;
            infoEntity.typeID = 4;
            DataSet myDs = SystemBLL.Sys.NewsInfoBLL.GetAdminList(infoEntity);
            DataTable dt = Pager.GetPagedTable(myDs.Tables[0], pageindex, 20);
            // RecordCount is the full row count, so the pager covers every page.
            ListPage.RecordCount = myDs.Tables[0].Rows.Count;
          
            repList.DataSource = dt;
            repList.DataBind();
            
        }
    }

}
