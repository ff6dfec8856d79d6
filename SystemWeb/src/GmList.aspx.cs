/*
 * Lists the players under the logged-in agent, filtered by player name, agent name, registration
 * date range and money range. The first GET fills in default filters and runs the search. The
 * search button reruns the same query with the values currently in the form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL.User;
using System.Data.SqlClient;

public class Agent_GmList : System.Web.UI.Page
{
    int agentID = 0;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected TextBox txtUserInfo;
    protected System.Web.UI.HtmlControls.HtmlInputText txtRegFrom;
    protected System.Web.UI.HtmlControls.HtmlInputText txtRegTo;
    protected TextBox txtAgentUser;
    protected TextBox txtMoneyFrom;
    protected TextBox txtMoneyTo;
    protected Button btn_Search;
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
            // If the session entry is missing or not numeric, the catch ends the response before
            // any query runs.
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>"); Response.End();
        }
    }

    private void InitData()
    {
        // Requires Session["agentName"], which is read without a null check.
        txtAgentUser.Text = Session["agentName"].ToString();
        // The date range defaults to a fixed start date up to today, in the same yyyy-MM-dd text
        // form the model receives.
        txtRegFrom.Value = "2011-01-01";
        txtRegTo.Value = DateTime.Now.ToString("yyyy-MM-dd");
        SelectData();
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {
        SelectData();
    }

    private void SelectData()
    {
        SystemModel.User.UserInfoModel m = new SystemModel.User.UserInfoModel();
        m.userName = txtUserInfo.Text.Trim();
        m.agentName = txtAgentUser.Text.Trim();
        m.regDateFrom = txtRegFrom.Value.Trim();
        m.regDateTo = txtRegTo.Value.Trim();
        // A blank box becomes 0, while non-numeric text makes float.Parse throw; for example
        // "12.5" becomes 12.5f.
        m.moneyFrom = txtMoneyFrom.Text.Trim() == "" ? 0f : float.Parse(txtMoneyFrom.Text.Trim());
        m.moneyTo = txtMoneyTo.Text.Trim() == "" ? 0f : float.Parse(txtMoneyTo.Text.Trim());
        // The session agent ID is sent to SearchUserList along with the typed filters.
        m.agentID = agentID;
        DataSet ds = UserInfoBLL.SearchUserList(m);
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind();
    }
}
