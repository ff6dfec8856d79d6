/*
 * Shows a grid of income statistics for the logged-in agent over a date range, optionally filtered
 * by a user name. CheckUser runs on every request and ends the response when the session holds no
 * valid agent id. The first request shows today's figures. btn_Search_Click reads the search
 * fields, fills blank dates with defaults, and binds the table named "ds" returned by
 * AgentInfoBLL.GmIncomeStatistics.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;

using SystemModel.Agent;
using SystemBLL.Agent;

public partial class Agent_GmIncomeStatistics : System.Web.UI.Page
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

    #region 验证用户登录
    private void CheckUser()
    {
        try
        {
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }
    #endregion

    #region 查询
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        AgentInfoModel agentEntity = new AgentInfoModel();
        agentEntity.id = agentID;
        // A blank name leaves agentName unset rather than setting it to an empty string.
        if (txtUserName.Text.Trim() != "")
        {
            agentEntity.agentName = txtUserName.Text.Trim();
        }
        if (txtDateBegin.Value.Trim() != "")
        {
            agentEntity.dateBegin = txtDateBegin.Value.Trim();
        }
        else
        {
            // A blank start date falls back to the fixed 2009-01-01.
            agentEntity.dateBegin = "2009-01-01";
        }
        if (txtDateEnd.Value.Trim() != "")
        {
            agentEntity.dateEnd = txtDateEnd.Value.Trim();
        }
        else
        {
            // A blank end date means today. For example, with both boxes blank the range runs from
            // 2009-01-01 to today's date.
            agentEntity.dateEnd = DateTime.Now.ToString("yyyy-MM-dd");
        }
        DataSet ds = AgentInfoBLL.GmIncomeStatistics(agentEntity);
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind();
    }
    #endregion

    #region 初始化数据
    private void InitData()
    {
        // Both boxes start at today so that the shown range matches the initial query below.
        txtDateBegin.Value = DateTime.Now.ToString("yyyy-MM-dd");
        txtDateEnd.Value = DateTime.Now.ToString("yyyy-MM-dd");
        AgentInfoModel agentEntity = new AgentInfoModel();
        agentEntity.id = agentID;
        agentEntity.dateBegin = DateTime.Now.ToString("yyyy-MM-dd");
        agentEntity.dateEnd = DateTime.Now.ToString("yyyy-MM-dd");
        DataSet ds = AgentInfoBLL.GmIncomeStatistics(agentEntity);
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind(); 
    }
    #endregion
}
