/*
 * Shows one user's clearing records of one type to administrators, twenty per page. The
 * query-string type and id are stored in Session and then parsed into a ClearingRecordModel for
 * ClearingRecordBLL.GetList. The whole result is paged in memory by Pager.GetPagedTable, while
 * ListPage gets the total row count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Sys;
using SystemBLL.Sys;
using SystemComm;
using System.Net.Sockets;

public partial class admin_admin_ClearingRecord : BasePage
{ private int pageindex = 0; 

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        // Trim is called straight on the query values, so a request without type or id throws
        // here, before any paging.
        Session["type"] = Request.QueryString["type"].Trim();
        Session["id"] = Request.QueryString["id"].Trim();

        //链接地址
        if (!Int32.TryParse(Request["pageindex"], out pageindex))
        {
            // An absent or non-numeric pageindex leaves 0, which becomes page 1.
            if (pageindex == 0)
            {
                pageindex = 1;
            }
        }
        if (!IsPostBack)
        {
            ClearingRecordModel model = new ClearingRecordModel();
            model.types = int.Parse(Session["type"].ToString());
            model.userID = int.Parse(Session["id"].ToString());
            DataSet ds = ClearingRecordBLL.GetList(model);

            DataTable pagedTable = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);

            ListPage.RecordCount = ds.Tables[0].Rows.Count;

            repList.DataSource = pagedTable;
            repList.DataBind();
        }
    }
}
