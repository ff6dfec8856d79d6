/*
 * Shows the user reckoning list to administrators, twenty rows per page. GetUserReckoningList is
 * called with an empty ReckoningModel, and Pager.GetPagedTable takes the requested page from the
 * first table. ListPage gets the total row count.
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

public partial class admin_admin_UserReckoning : BasePage
{ private int pageindex = 0; 

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        //链接地址
        if (!Int32.TryParse(Request["pageindex"], out pageindex))
        {
            // If pageindex is absent or not a number, TryParse yields 0, and page 1 is used
            // instead.
            if (pageindex == 0)
            {
                pageindex = 1;
            }
        }
        if (!IsPostBack)
        {
            ReckoningModel model = new ReckoningModel();
            DataSet ds = ReckoningBLL.GetUserReckoningList(model);

            DataTable pagedTable = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);

            ListPage.RecordCount = ds.Tables[0].Rows.Count;

            repList.DataSource = pagedTable;
            repList.DataBind();
        }
    }
}
