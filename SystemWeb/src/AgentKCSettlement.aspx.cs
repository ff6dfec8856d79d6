/*
 * Shows agent money information to administrators in a repeater. The first load binds GetMoneyInfo
 * for an empty model, and the search button binds it again for a model that carries the typed
 * agent name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemComm;
using System.Data;
using SystemModel.Agent;
using SystemBLL.Agent;
public partial class admin_admin_AgentKCSettlement : BasePage
{
    #region

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        if (!IsPostBack)
        {
            AgentInfoModel model = new AgentInfoModel();
            DataSet ds = AgentInfoBLL.GetMoneyInfo(model);
            repList.DataSource = ds;
            repList.DataBind();
        }
    }
    #endregion

    protected void BtnSearch_Click(object sender, EventArgs e)
    {
        // The text is trimmed first, so a name made only of spaces counts as empty and gets the
        // warning message.
        if (txtUser.Text.Trim() == "")
        {
            ShowMessage("goback", "代理账号不能为空", 2500);
        }
       
        AgentInfoModel model = new AgentInfoModel();
        model.agentName = txtUser.Text.Trim();
        
        DataSet ds = AgentInfoBLL.GetMoneyInfo(model);
        repList.DataSource = ds;
        repList.DataBind();

    }
}
