/*
 * Lets a logged-in agent view and edit their own profile and bank details. Page_Load calls
 * CheckUser on every request, which reads the agent id from the session and ends the response if
 * it cannot. On the first request, InitData loads that agent's record and fills the text boxes and
 * the bank-type list. On postback the form keeps its values, and btn_Submit_Click copies the
 * trimmed fields into an AgentInfoModel keyed by the same session id, then passes it to
 * AgentInfoBLL.UpdateData.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;

using SystemModel.Agent;
using SystemBLL.Agent;
using SystemComm;

public partial class Agent_AgentInfo : System.Web.UI.Page
{
    /// <summary>
    /// Agent id read from the session on each request. It stays 0 until CheckUser sets it, and
    /// every load and update is keyed by it.
    /// </summary>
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
            // A missing session entry makes ToString throw, and a non-numeric value makes
            // Convert.ToInt32 throw. Either case lands in the catch.
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = 'Default.aspx';</script>");
            // Response.End stops the page here, so nothing is loaded or saved while agentID is
            // still 0.
            Response.End();
        }
    }
    #endregion

    #region 初始化数据
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        try
        {
            AgentInfoModel agentEntity = new AgentInfoModel();
            agentEntity.id = agentID;
            DataSet ds = AgentInfoBLL.GetList(agentEntity);
            // Only the first row of the table named "ds" is read. An empty result or a missing
            // column throws and falls to the catch below.
            txtUserName.Text = ds.Tables["ds"].Rows[0]["agentName"].ToString();
            txtName.Text = ds.Tables["ds"].Rows[0]["name"].ToString();
            txtIDCard.Text = ds.Tables["ds"].Rows[0]["idCard"].ToString();
            txtQQ.Text = ds.Tables["ds"].Rows[0]["qq"].ToString();
            txtEmail.Text = ds.Tables["ds"].Rows[0]["email"].ToString();
            txtTel.Text = ds.Tables["ds"].Rows[0]["tel"].ToString();
            txtPostCode.Text = ds.Tables["ds"].Rows[0]["postCode"].ToString();
            txtAddress.Text = ds.Tables["ds"].Rows[0]["address"].ToString();
            txtBankUser.Text = ds.Tables["ds"].Rows[0]["bankUser"].ToString();
            // The stored bank type is trimmed so that a padded value can still match a list item's
            // value.
            dropBankType.SelectedValue = ds.Tables["ds"].Rows[0]["bankType"].ToString().Trim();
            txtBankCard.Text = ds.Tables["ds"].Rows[0]["bankCard"].ToString();
            txtBankAddress.Text = ds.Tables["ds"].Rows[0]["bankAddress"].ToString();
        }
        catch
        {
            // Only an alert is written. The page still renders, with whichever boxes were filled
            // before the failure.
            Response.Write("<script>alert('参数错误！');</script>");
        }
    }
    #endregion

    #region 修改数据
    protected void btn_Submit_Click(object sender, EventArgs e)
    {

        AgentInfoModel agentEntity = new AgentInfoModel();
        agentEntity.Name = txtName.Text.Trim();
        agentEntity.idCard = txtIDCard.Text.Trim();
        agentEntity.qq = txtQQ.Text.Trim();
        agentEntity.email = txtEmail.Text.Trim();
        agentEntity.tel = txtTel.Text.Trim();
        agentEntity.postCode = txtPostCode.Text.Trim();
        agentEntity.address = txtAddress.Text.Trim();
        agentEntity.bankUser = txtBankUser.Text.Trim();
        // The list value is taken as is, not trimmed like the text boxes.
        agentEntity.bankType = dropBankType.SelectedItem.Value;
        agentEntity.bankCard = txtBankCard.Text.Trim();
        agentEntity.bankAddress = txtBankAddress.Text.Trim();
        // The id comes from the session, not the form, so the update always targets the logged-in
        // agent. The user-name box is never copied back.
        agentEntity.id = agentID;

        // A result above 0 counts as success, and 0 or less as failure.
        int intValue = AgentInfoBLL.UpdateData(agentEntity);

        if (intValue > 0)
        {
            // Reloading AgentInfo.aspx refills the form from the stored record.
            Response.Write("<script>alert('修改成功！');location.href = 'AgentInfo.aspx';</script>");
        }
        else
        {
            Response.Write("<script>alert('修改失败！');</script>");
        }
    }
    #endregion
}
