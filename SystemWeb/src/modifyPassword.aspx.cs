/*
 * Lets a logged-in user change their password on a first, non-postback request, using the oldpwd,
 * newpwd and newpwd1 request values. CheckUser takes the user id from the session and ends with a
 * timeout alert when there is none. When all three values are present, the two new values must
 * match and the stored password must equal the old one. The password is then updated through
 * UpdatePass and the session id is cleared, so the user has to log in again. Each of these
 * outcomes writes an alert script and ends the response. When any value is missing, the page
 * renders normally.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.User;
using SystemBLL.User;

public partial class UserApp_modifyPassword : System.Web.UI.Page
{
    /// <summary>
    /// Filled by CheckUser, which must run before the password lookup uses this value.
    /// </summary>
    private int userID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.CheckUser();

            //原密码
            string oldpwd = Request["oldpwd"];
            //新密码
            string newpwd = Request["newpwd"];
            //密码确认
            string newpwd1 = Request["newpwd1"];

            if (!string.IsNullOrEmpty(oldpwd) && !string.IsNullOrEmpty(newpwd) && !string.IsNullOrEmpty(newpwd1))
            {
                if (newpwd != newpwd1)
                {
                    Response.Write("<script>alert('密码和确认密码不一致！');history.go(-1);</script>");
                    // Response.End aborts the request, so nothing below runs after a mismatch.
                    Response.End();
                }
                
                //验证原密码
                DataSet dsPwd = UserInfoBLL.UserApp_GetUserPwd(userID);
                // No row for the session's id is treated as a timed-out login.
                if (dsPwd.Tables[0].Rows.Count > 0)
                {
                    // Compared with ==, so case matters. The input is trimmed but the stored value
                    // is not.
                    if (dsPwd.Tables[0].Rows[0]["password"].ToString() == oldpwd.Trim())
                    {
                        //原密码匹配成功
                        UserInfoModel userInfo = new UserInfoModel();
                        userInfo.password=newpwd.Trim();
                        userInfo.id=userID;

                        int res = UserInfoBLL.UpdatePass(userInfo);//执行数据更新操作
                        if (res > 0)
                        {
                            // Clearing userID makes the next CheckUser call take the timeout path,
                            // which forces a fresh login.
                            Session["userID"] = null;
                            Response.Write("<script>alert('修改成功,请重新登录！');top.location = '../Default.aspx';</script>");
                            Response.End();
                        }
                        else
                        {
                            Response.Write("<script>alert('修改失败！');history.go(-1)</script>");
                            Response.End();
                        }
                        
                    }
                    else
                    {
                        Response.Write("<script>alert('原始密码不正确，请确认！');history.go(-1);</script>");
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
                    Response.End();
                }

                
            }
        }
    }

    private void CheckUser()
    {
        try
        {
            // A missing session entry makes ToString throw, and the catch below treats that as a
            // timeout.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
}
