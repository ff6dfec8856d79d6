/*
 * Runs a registration page. On first load it stores a numeric parent ID from the query string in
 * ViewState, or an agent ID from SysBLL if none is given. On submit it builds a UserInfoModel from
 * the form fields and that stored parent ID. The submission then passes three checks in order:
 * Authentication.IsRegUser, the open-registration setting, and whether the username already
 * exists. Only after all three pass does it insert the user and a default group. Every outcome
 * ends by writing an alert script that redirects the browser.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Sys;
using SystemModel.Game;
using SystemModel.User;
using SystemBLL.Game;
using SystemBLL.User;

public partial class Register : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ViewState["parentID"] = 0;
            // Each query-string value overwrites the last, so the last value parsed is kept; for
            // example "?a=5&b=7" stores 7. A value that is not numeric throws and the page load
            // fails.
            foreach (string key in Request.QueryString.AllKeys)
            {
                try
                {
                    ViewState["parentID"] = Convert.ToInt32(Request.QueryString[key].Trim());
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            // Comparing the string form covers both a missing query string and an explicit 0.
            if (ViewState["parentID"].ToString() == "0")
            {
                int agentID = SysBLL.getAgentID();
                // An agent ID of 0 means no agent, so parentID stays 0.
                if (agentID != 0)
                {
                    ViewState["parentID"] = agentID;
                }
            }
        }
    }
    protected void submit_ServerClick(object sender, EventArgs e)
    {
        UserInfoModel um = new UserInfoModel();
        //获取用户提交的详细情况
        um.userName = txtUserName.Value.Trim();
        um.password = txtPass.Value.Trim();
        um.qq_msn = txtQQ.Value.Trim();
        um.email = txtEmail.Value.Trim();
        um.tel = txtTel.Value.Trim();
        um.bankUser = txtBankUser.Value.Trim();
        um.bankType = dropBankType.Value;
        um.bankCard = txtBankCard.Value.Trim();
        um.bankAddress = txtBankAddress.Value.Trim();
        // Page_Load stores an int here, so ToString gives digits that parse back; an empty string
        // would fall back to 0.
        um.parentId = Int32.Parse((ViewState["parentID"].ToString() == "") == true ? "0" : ViewState["parentID"].ToString());

        // The new account's state flag is copied from the SysBLL.getIsChecked setting.
        if (SysBLL.getIsChecked() == true)
        {
            um.state = true;
        }
        else
        {
            um.state = false;
        }

            if (Authentication.IsRegUser() == true)
            {
                // This runs as soon as IsRegUser passes, before the open-registration and
                // duplicate-name checks, so it happens even when those later reject the request.
                Authentication.DeleteUserList();

                if (SysBLL.getIsReg() == true)//是否开放注册
                {
                    // It checks the same trimmed name that was stored in um.userName.
                    if (UserInfoBLL.Exists(txtUserName.Value.Trim()) == false)
                    {
                        // A positive return value is used as the new user's ID for the group row;
                        // zero or less is treated as a failed insert.
                        int ints = UserInfoBLL.InsertData(um);
                        if (ints > 0)
                        {
                            // Any error while creating the group is discarded, and the success
                            // alert is still written.
                            try
                            {
                                GroupsModel gm = new GroupsModel();
                                gm.userID = ints;
                                gm.groupName = "默认分组";
                                gm.sort = 0;
                                gm.remark = "";
                                int iRet = GroupsBLL.InsertData(gm);
                            }
                            catch
                            { }
                            Response.Write("<script>alert('注册成功,请先登录！');location.href = 'Default.aspx';</script>");
                        }
                        else
                        {
                            Response.Write("<script>alert('注册失败！');location.href = 'Register.aspx';</script>");
                        }
                    }
                    else
                    {
                        Response.Write("<script>alert('用户名已存在！');location.href = 'Register.aspx';</script>");
                    }
                }
                else
                {
                    Response.Write("<script>alert('平台未开放注册！谢谢光临！');location.href = 'Default.aspx';</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('平台注册账号已满！谢谢光临！');location.href = 'Default.aspx';</script>");
            }

    }
    }
