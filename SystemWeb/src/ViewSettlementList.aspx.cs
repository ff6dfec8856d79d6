/*
 * Admin list of settlement records filtered by the type query value and an optional dd value. Each
 * request shows one page of 20 rows and tells the pager the total count.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using SystemBLL.Pay;
using SystemModel.Pay;
using System.Data.SqlClient;
using SystemBLL.Sys;

public class admin_admin_ViewSettlementList : BasePage
{
    int pageindex = 0;
    protected HtmlForm myform;
    protected System.Web.UI.WebControls.Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // A missing or non-integer pageindex leaves 0 after TryParse, and the page then defaults
        // to 1.
        if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        if (!IsPostBack)
        {
            SystemModel.Pay.SettlementModel model = new SystemModel.Pay.SettlementModel();
            // type must be an integer string; a missing or non-numeric value throws here.
            model.types = Convert.ToInt32(Request.QueryString["type"].Trim());
            if (Request.QueryString["type"].Trim() != "false" && Request.QueryString["dd"] != null)
            {
                string type = Request.QueryString["dd"].Trim();
                // "cdjs" maps to 扣单结算 and any other dd maps to 提成结算. Without dd, remark stays
                // unset.
                model.remark = Request.QueryString["dd"].Trim() == "cdjs" ? "扣单结算" : "提成结算";
            }
            DataSet ds = SettlementBLL.GetList(model);
            // The full result is fetched on every request and GetPagedTable cuts out 20 rows for
            // the requested page.
            DataTable dt = SystemComm.Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
            // The pager needs the unpaged row count to work out how many pages to show.
            ListPage.RecordCount = ds.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
