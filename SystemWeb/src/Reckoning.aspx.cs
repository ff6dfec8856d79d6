/*
 * Lets an agent request settlement of their balance. The first GET reads the agent name and
 * balance from clearing data and lists earlier requests. A submit checks the minimum amount, then
 * checks for a duplicate, before inserting, and reloads the page through a script redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL.Sys;
using System.Data;

public class Agent_Reckoning : System.Web.UI.Page
{
    int agentID = 0;
    /// <summary>
    /// A protected field that InitData fills from the first clearing row.
    /// </summary>
    protected string agentName;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected Label labPrice;
    protected TextBox txtRemark;
    protected Button Btn_Submit;
    protected GridView MGrid;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    /// <summary>
    /// 检查用户有效性
    /// </summary>
    private void CheckUser()
    {
        try
        {
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>"); Response.End();
        }
    }

    private void InitData()
    {
        SystemModel.Sys.ClearingRecordModel m = new SystemModel.Sys.ClearingRecordModel();
        m.userID = agentID;
        DataSet ds = ClearingRecordBLL.GetAgentClearing(m);
        // Assumes at least one row exists; an empty result throws here.
        agentName = ds.Tables["ds"].Rows[0]["agentName"].ToString();
        // Formatted with two decimals, for example 123.4 becomes "123.40". Btn_Submit_Click parses
        // this text back.
        labPrice.Text = float.Parse(ds.Tables["ds"].Rows[0]["agentPrice"].ToString()).ToString("f2");
        GetData();
    }
    protected void Btn_Submit_Click(object sender, EventArgs e)
    {
        SystemModel.Sys.ReckoningModel m = new SystemModel.Sys.ReckoningModel();
        m.types = 0;
        m.userID = agentID;
        m.remark = txtRemark.Text.Trim();
        // The balance is taken from the label text restored on postback, not re-read from the
        // database. It is compared with the site minimum, so a balance of 80.00 against a minimum
        // of 100 is rejected.
        if (float.Parse(labPrice.Text.Trim()) < Convert.ToSingle(SysBLL.getLeastMoney()))
        {
            Response.Write("<script>alert('您的金额低于最小结算金额："+SysBLL.getLeastMoney().ToString()+"元,暂不能申请结算！');location.href = 'Reckoning.aspx';</script>");
            return;
        }
        // A second request is blocked while ReckoningBLL.Exists reports a match; the alert says
        // one was already made today.
        if (!ReckoningBLL.Exists(m))
        {
            int iResult = ReckoningBLL.InsertData(m);
            // If the insert returns 0 or less, no message is written and the posted page is shown
            // as it is.
            if (iResult > 0)
            {
                txtRemark.Text = "";
                Response.Write("<script>alert('申请成功！');location.href = 'Reckoning.aspx';</script>");
            }
        }
        else
        {
            Response.Write("<script>alert('今天已经申请过，请勿重复提交！');location.href = 'Reckoning.aspx';</script>");
        }
    }

    /// <summary>
    /// Lists this agent's earlier requests with types 0, the same type used when inserting.
    /// </summary>
    private void GetData()
    {
        SystemModel.Sys.ReckoningModel m = new SystemModel.Sys.ReckoningModel();
        m.types = 0;
        m.userID = agentID;
        DataSet ds = ReckoningBLL.GetList(m);
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind();
    }
}
