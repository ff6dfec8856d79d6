/*
 * Admin page listing agents' money figures. After CheckAdmin, the first load binds GetMoneyInfo
 * with no filter. The search button rebinds the list, filtered by the agent name typed in.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel;
using SystemBLL;

public partial class admin_admin_AgentSettlement : BasePage
{
    protected HtmlForm myform;
    protected TextBox txtUser;
    protected Button BtnSearch;
    protected Repeater repList;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            // An AgentInfoModel with no fields set is the unfiltered query.
            SystemModel.Agent.AgentInfoModel infoEntity = new SystemModel.Agent.AgentInfoModel();
            DataSet sData = SystemBLL.Agent.AgentInfoBLL.GetMoneyInfo(infoEntity);
            repList.DataSource = sData;
            repList.DataBind();
        }
    }

    protected void BtnSearch_Click(object sender, EventArgs e)
    {
        // An empty name shows a message and an alert and does not rebind the list.
        if (txtUser.Text.Trim() == "")
        {
            ShowMessage("goback", "代理账号不能为空", 2500);
            Response.Write("<script>alert('代理账号不能为空！')</script>");
        }
        else
        {
            SystemModel.Agent.AgentInfoModel infoEntity = new SystemModel.Agent.AgentInfoModel();
            infoEntity.agentName = txtUser.Text.Trim();
            DataSet sData = SystemBLL.Agent.AgentInfoBLL.GetMoneyInfo(infoEntity);
            repList.DataSource = sData;
            repList.DataBind();
        }
    }
}
