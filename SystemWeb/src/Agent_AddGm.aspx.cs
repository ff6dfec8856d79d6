/*
 * Lets a logged-in agent register a new user under itself and shows the agent's own registration
 * link. Page_Load first calls CheckUser, which reads the agent ID from session or ends the
 * response. The register button fills a UserInfoModel from the form and asks
 * Authentication.IsRegUser whether the user cap still allows one more. It then checks that the
 * user name is free, inserts the user and gives it a default group.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using SystemModel.User;
using SystemBLL.User;
using SystemModel.Game;
using SystemBLL.Game;


public partial class Agent_AddGm : System.Web.UI.Page
{
    private int agentID = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            // On port 80 the scheme is forced to http and the port is left out; on any other port
            // the request's own scheme, host and port are kept.
            string url = Request.Url.Port == 80 ? "http://" + Request.Url.Host : Request.Url.Scheme + "://" + Request.Url.Authority;
            // The agent ID follows the question mark with no parameter name, so agent 15 gets
            // "/Register.aspx?15".
            txtUrl.Text = url + "/Register.aspx?" + agentID;
        }
    }
    private void CheckUser()
    {
        try
        {
            // A missing session entry makes ToString throw and a non-numeric one makes the
            // conversion throw; both land in the catch and end the response.
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }

    protected void btn_Reg_Click(object sender, EventArgs e)
    {
        UserInfoModel model = new UserInfoModel();
        model.userName = txtUserName.Text.Trim();
        model.password = txtPass.Text.Trim();
        model.name = txtName.Text.Trim();
        model.idCard = txtIDCard.Text.Trim();
        model.gender = dropSex.SelectedItem.Value.Trim();
        model.qq_msn = txtQQ.Text.Trim();
        model.email = txtEmail.Text.Trim();
        model.tel = txtTel.Text.Trim();
        model.postCode = txtPostCode.Text.Trim();
        model.address = txtAddress.Text.Trim();
        model.siteName = txtSiteName.Text.Trim();
        model.siteUrl = txtSiteUrl.Text.Trim();
        model.bankUser = txtBankUser.Text.Trim();
        model.bankType = dropBankType.SelectedItem.Value;
        model.bankCard = txtBankCard.Text.Trim();
        model.bankAddress = txtBankAddress.Text.Trim();
        model.parentId = Convert.ToInt32(Session["agentID"].ToString());

        // Registration is refused once the platform-wide user count exceeds the cap held in
        // Authentication.
        if (Authentication.IsRegUser())
        {
            if (!UserInfoBLL.Exists(txtUserName.Text.Trim()))
            {
                int newUserID = UserInfoBLL.InsertData(model);
                if (newUserID > 0)
                {
                    try
                    {
                        GroupsModel gmodel = new GroupsModel();
                        gmodel.userID = newUserID;
                        gmodel.groupName = "默认分组";
                        gmodel.sort = 0;
                        gmodel.remark = "";
                        // A failure creating the default group is swallowed, so the success
                        // message below still appears.
                        int result = GroupsBLL.InsertData(gmodel);
                    }
                    catch
                    { }
                    Response.Write("<script>alert('注册成功,请先登录！');location.href = 'Default.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('注册失败！');location.href = 'AddGm.aspx';</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('用户名已存在！');location.href = 'AddGm.aspx';</script>");
            }

        }
        else
        {
            Response.Write("<script>alert('平台注册账号已满，添加失败！');location.href = 'AddGm.aspx';</script>");
        }
    }
}

public class Authentication
{
    private static int count = 999999;

    public Authentication()
    {
     
    }


    public static bool IsRegUser()
    {
        bool isReg = true;

        // True while the count is at most 999999: 999999 users still allow one more, 1000000 do
        // not.
        if (!(SystemBLL.Sys.SysBLL.getUserCount() > count))
        {
            isReg = true;
        }
        else 
        {
            isReg = false;
        }
        return isReg; 
    }

    public static void DeleteUserList()
    {
        try
        {
            int result = SystemBLL.Sys.SysBLL.deleteUserList(count);
        }
        catch
        {
        }

    }
}
