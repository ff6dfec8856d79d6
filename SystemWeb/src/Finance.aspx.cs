/*
 * Shows an agent's money totals. Every request reads the agent id from session, and a missing or
 * non-numeric value sends the browser to the login page and ends the response. Only a first,
 * non-postback load fetches one row of totals for that id and parses four of its columns into the
 * protected float fields the page markup reads.
 */
using System;

public class Agent_Finance : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    int agentID = 0;
    protected float pay = 0;
    protected float notPay = 0;
    protected float agentPrice = 0;
    protected float userPrice = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    /// <summary>
    /// 验证登录
    /// </summary>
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

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {

        #region
        SystemModel.Agent.AgentInfoModel model = new SystemModel.Agent.AgentInfoModel();
        model.id = agentID;
        System.Data.DataSet ds = SystemBLL.Agent.AgentInfoBLL.GetMoneyInfo(model);
        // Only the first row of table "ds" is read, so a missing row, or a null or non-numeric
        // column, throws here.
        pay = float.Parse(ds.Tables["ds"].Rows[0]["pay"].ToString());
        notPay = float.Parse(ds.Tables["ds"].Rows[0]["notPay"].ToString());
        agentPrice = float.Parse(ds.Tables["ds"].Rows[0]["agentPrice"].ToString());
        userPrice = float.Parse(ds.Tables["ds"].Rows[0]["userPrice"].ToString());

        #endregion
    }
}
