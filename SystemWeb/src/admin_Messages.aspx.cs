/*
 * Lists complaints of a type given in the query string, 20 per page, for an administrator.
 * CheckAdmin runs first, and the page number comes from the pageindex request value. On the first
 * request, the list from CompLaintsBLL.GetList is cut to that page by Pager.GetPagedTable, while
 * ListPage receives the full row count.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SystemModel.Sys;
using SystemBLL.Sys;
using System.Data;
using SystemComm;

public partial class admin_admin_Messages : BasePage
{
    private int pageindex=0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // TryParse sets pageindex to 0 on failure, so a missing or non-numeric value becomes page
        // 1. An explicit 0 parses and stays 0.
        if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
        {
            pageindex = 1;
        }
        if (!IsPostBack)
        {
            CompLaintsModel modelCompLaints = new CompLaintsModel();
            try
            {
                // The type is also kept in Session. A missing type makes Trim throw and writes a
                // redirect script, but the query below still runs with type left unset.
                Session["type"] = Request.QueryString["type"].Trim();
                modelCompLaints.type = int.Parse(Session["type"].ToString());
            }
            catch
            {
                Response.Write("<script>alert('参数错误！');location.href = '" + HttpUtility.JavaScriptStringEncode(Request.UrlReferrer == null ? "admin_body.aspx" : Request.UrlReferrer.ToString()) + "';</script>");
            }
            DataSet ds = CompLaintsBLL.GetList(modelCompLaints);
            DataTable dt = Pager.GetPagedTable(ds.Tables[0], pageindex, 20);

            ListPage.RecordCount = ds.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
        }
    }
}
