/*
 * Lets a logged-in agent file a complaint and see the complaints they filed before. Every request
 * first resolves the agent ID from session. The first GET loads the list. A submit inserts a
 * record, then reloads the page through a script redirect, so the list is rebuilt on a fresh GET.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL.Sys;

public class Agent_Complaints : System.Web.UI.Page
{
    /// <summary>
    /// Set by CheckUser from Session["agentID"]. It stays 0 only when that read fails, and in that
    /// case the response has already ended.
    /// </summary>
    int agentID = 0;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected DropDownList dropType;
    protected TextBox txtContent;
    protected Button BtnSubmit;
    protected Repeater MGrid;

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
            // A missing session entry makes ToString throw, and a non-numeric one makes Convert
            // throw; both cases land in the catch.
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            // Response.End stops the page here, so no later handler runs with agentID still 0.
            Response.Write("<script>alert('登陆超时！');top.location = 'Default.aspx';</script>"); Response.End();
        }
    }

    private void InitData()
    {
        SystemModel.Sys.CompLaintsModel m = new SystemModel.Sys.CompLaintsModel();
        // The query uses userType 0 together with the agent's ID; the same pair is written on
        // insert in BtnSubmit_Click.
        m.userType = 0;
        m.userID = agentID;
        DataSet ds = SystemBLL.Sys.CompLaintsBLL.GetList(m);
        // The pager is fixed at page 0 with size 20, so only the first 20 rows are bound and this
        // page offers no page switching.
        System.Web.UI.WebControls.PagedDataSource objPds = new System.Web.UI.WebControls.PagedDataSource();
        objPds.DataSource = ds.Tables["ds"].DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        objPds.CurrentPageIndex = 0;
        MGrid.DataSource = objPds;
        MGrid.DataBind();
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        CheckUser();
        // Trim makes whitespace-only content count as empty.
        if (txtContent.Text.Trim() == "")
        {
            Response.Write("<script>alert('内容不能为空！')</script>");
            return;
        }
        SystemModel.Sys.CompLaintsModel m = new SystemModel.Sys.CompLaintsModel();
        m.type = Convert.ToInt32(dropType.SelectedValue);
        m.userType = 0;
        m.userID = agentID;
        m.sendMsg = txtContent.Text.Trim();
        m.sendDate = DateTime.Now;
        int iResult = 0;
        iResult = SystemBLL.Sys.CompLaintsBLL.InsertData(m);
        // The BLL result is treated as a row count, so any value above 0 counts as success.
        if (iResult > 0)
        {
            Response.Write("<script>alert('提交成功！');location.href = 'Complaints.aspx';</script>");
        }
        else
        {
            Response.Write("<script>alert('提交失败！');location.href = 'Complaints.aspx';</script>");
        }
    }
}
