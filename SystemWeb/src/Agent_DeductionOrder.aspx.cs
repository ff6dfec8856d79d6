/*
 * Shows the grid of deduction settings for the agent who is logged in. Every request first
 * resolves the agent ID from session. Only the first load queries and binds the grid; postbacks do
 * not.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemModel.Order;
using SystemBLL.Order;

public partial class Agent_DeductionOrder : System.Web.UI.Page
{
    int agentID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    private void CheckUser()
    {
        // A missing session entry throws on ToString and a non-numeric one throws in Convert.
        // Either case alerts, sends the top frame to the login page and ends the response.
        try { agentID = Convert.ToInt32(Session["agentID"].ToString()); }
        catch { Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>"); Response.End(); return; }
    }

    private void InitData()
    {
        DeductionOrderModel deductionOrderModel = new DeductionOrderModel();
        deductionOrderModel.agentID = agentID;
        DataSet ds = DeductionOrderBLL.GetList(deductionOrderModel);
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind();
    }
}
