/*
 * Lets the logged-in agent change their password. CheckUser resolves the agent id from the session
 * on every request, and on the first request InitData shows the agent's name read through
 * AgentInfoBLL.GetList. btn_Submit_Click checks that both boxes are filled and equal. It then
 * stores the hash from Encrypt.MD5Encrypt through AgentInfoBLL.UpdatePass, and on success clears
 * the session so the agent must log in again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;

using SystemModel.Agent;
using SystemBLL.Agent;
using SystemComm;

public partial class Agent_Password : System.Web.UI.Page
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
            // Only the first row's agentName is shown. A missing row throws, and the catch sends
            // the browser to body.aspx.
            txtUser.Text = ds.Tables["ds"].Rows[0]["agentName"].ToString();
        }
        catch
        {
            Response.Write("<script>alert('参数错误！');location.href = 'body.aspx';</script>");
        }
    }
    #endregion

    #region 修改密码
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        // The checks run in order: empty password, empty confirmation, then mismatch. Only the
        // first failing check alerts.
        if (txtPass.Text.Trim() == "")
        {
            Response.Write("<script>alert('密码不能为空！');</script>");
        }
        else if (txtConfirmPass.Text.Trim() == "")
        {
            Response.Write("<script>alert('确认密码不能为空！');</script>");
        }
        else if (txtPass.Text.Trim() != txtConfirmPass.Text.Trim())
        {
            // Both boxes are cleared on a mismatch so the agent types both again.
            txtPass.Text = "";
            txtConfirmPass.Text = "";
            Response.Write("<script>alert('密码、确认密码必须一致！');</script>");
        }
        else
        {
            AgentInfoModel agentEntity = new AgentInfoModel();
            // The trimmed text is what gets hashed, so leading and trailing spaces are not part of
            // the password.
            agentEntity.password = Encrypt.MD5Encrypt(txtPass.Text.Trim());
            agentEntity.id = agentID;
            int intValue = AgentInfoBLL.UpdatePass(agentEntity);

            if (intValue > 0)
            {
                // Clearing agentID makes CheckUser fail on the next request to these agent pages,
                // which forces a new login.
                Session["agentID"] = null;
                Response.Write("<script>alert('修改成功,请重新登录！');top.location = 'Default.aspx';</script>");
            }
            else
            {
                Response.Write("<script>alert('修改失败！');</script>");
            }
        }
    }
    #endregion
}
