/*
 * Agent sign-up form. On submit it copies the trimmed inputs into an AgentInfoModel, hashes the
 * password, and stamps the client IP and current time. It then asks AgentInfoBLL whether the name
 * is taken before inserting. Every outcome is reported with a script alert followed by a redirect:
 * back to this page on failure, or to the agent login page on success.
 */
using System;
using System.Web.UI.HtmlControls;
using SystemModel.Agent;
using SystemBLL.Agent;

/// <summary>
/// 代理注册 (~/AgentReg.aspx)：代理登录页的“注册”按钮转到这里。
/// </summary>
public class AgentReg : System.Web.UI.Page
{
    protected HtmlInputText txtAgentName;
    protected HtmlInputPassword txtPass;
    protected HtmlInputText txtName;
    protected HtmlInputText txtQQ;
    protected HtmlInputText txtEmail;
    protected HtmlInputText txtTel;
    protected HtmlSelect dropBankType;
    protected HtmlInputText txtBankUser;
    protected HtmlInputText txtBankCard;
    protected HtmlInputText txtBankAddress;

    protected void submit_ServerClick(object sender, EventArgs e)
    {
        AgentInfoModel am = new AgentInfoModel();
        am.agentName = txtAgentName.Value.Trim();
        // The stored value is the MD5 hex of the trimmed input, so surrounding spaces typed at
        // registration are not part of the password.
        am.password = Encrypt.MD5Encrypt(txtPass.Value.Trim());
        am.Name = txtName.Value.Trim();
        am.qq = txtQQ.Value.Trim();
        am.email = txtEmail.Value.Trim();
        am.tel = txtTel.Value.Trim();
        am.bankType = dropBankType.Value;
        am.bankUser = txtBankUser.Value.Trim();
        am.bankCard = txtBankCard.Value.Trim();
        am.bankAddress = txtBankAddress.Value.Trim();
        am.listIP = SystemBLL.Order.pub.GetIp();
        am.listTime = DateTime.Now;
        am.regTime = DateTime.Now;
        // The insert is attempted only when Exists reports no clash. A zero insert count falls
        // through to the generic failure message.
        if (AgentInfoBLL.Exists(am))
        {
            Response.Write("<script>alert('用户名已存在！');location.href = 'AgentReg.aspx';</script>");
        }
        else if (AgentInfoBLL.InsertData(am) > 0)
        {
            Response.Write("<script>alert('注册成功,请先登录！');location.href = 'agent/Default.aspx';</script>");
        }
        else
        {
            Response.Write("<script>alert('注册失败！');location.href = 'AgentReg.aspx';</script>");
        }
    }
}
