/*
 * Admin list of all agents, 20 per page, available after CheckAdmin passes. The whole list is
 * fetched, and Pager.GetPagedTable cuts out the requested page. The pager is given the full row
 * count so it can render every page link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel.Agent;
using SystemBLL.Agent;

namespace SystemWeb
{
    public partial class admin_admin_AgentList : BasePage
    {
        private int pageindex = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            CheckAdmin();
            // A missing or non-numeric pageindex leaves 0 and becomes 1. A value that parses, even
            // 0 or a negative one, is passed on unchanged.
            if (!int.TryParse(Request["pageindex"], out pageindex) && pageindex == 0)
            {
                pageindex = 1;
            }
            if (!IsPostBack)
            {
                AgentInfoModel amodel = new AgentInfoModel();
                DataSet ds = AgentInfoBLL.GetList(amodel);
                DataTable dt = SystemComm.Pager.GetPagedTable(ds.Tables[0], pageindex, 20);
                ListPage.RecordCount = ds.Tables[0].Rows.Count;
                repList.DataSource = dt;
                repList.DataBind();
            }
        }
    }
}
