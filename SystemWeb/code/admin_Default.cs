/*
 * Holds two administrator pages. The login form first checks that user name, password and captcha
 * are filled in, then compares the captcha with the session value. It then matches the user name
 * and MD5 password through AdminInfoBLL. A successful login stores the admin id in session,
 * records the IP and time on the admin account and in the login log, and redirects to main.aspx.
 * The main page's load only runs CheckAdmin from BasePage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.Sys;
using SystemBLL.Sys;
using SystemModel.Admin;
using SystemBLL.Admin;

/// <summary>
/// 管理员登录 (~/admin/Default.aspx)
/// </summary>
public class admin_Default : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected TextBox txtUser;
    protected TextBox txtPass;
    protected TextBox txtCheck;
    protected Button Btn_Login;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every load, postbacks included, before the click handler.
        CheckDomain();
    }

    protected void Btn_Login_Click(object sender, EventArgs e)
    {
        if (txtUser.Text.Trim() == "")
        {
            Response.Write("<script>alert('用户名不能为空！')</script>");
        }
        else if (txtPass.Text.Trim() == "")
        {
            Response.Write("<script>alert('密码不能为空！')</script>");
        }
        else if (txtCheck.Text.Trim() == "")
        {
            txtPass.Text = "";
            Response.Write("<script>alert('验证码不能为空！')</script>");
        }
        else if (Convert.ToString(Session["checkcode"]) != txtCheck.Text.Trim().ToUpper())
        {
            txtPass.Text = "";
            txtCheck.Text = "";
            Response.Write("<script>alert('验证码不正确！')</script>");
        }
        else
        {
            AdminInfoModel am = new AdminInfoModel();
            am.userName = txtUser.Text.Trim();
            // The password is trimmed before hashing, matching how registration hashes passwords,
            // so surrounding spaces are ignored.
            am.password = Encrypt.MD5Encrypt(txtPass.Text.Trim());
            DataSet ds = AdminInfoBLL.Login(am);
            if (ds.Tables["ds"].Rows.Count > 0)
            {
                // The session key adminID holds the id as text.
                Session["adminID"] = ds.Tables["ds"].Rows[0]["id"].ToString();

                string ip = SystemBLL.Order.pub.GetIp();
                DateTime curTime = System.DateTime.Now;
                am.lastIP = ip;
                am.lastTime = curTime;
                AdminInfoBLL.UpdateListInfo(am);

                LoginLogModel lm = new LoginLogModel();
                // type 1 marks administrator logins in the shared login log.
                lm.type = 1;
                lm.userID = int.Parse(ds.Tables["ds"].Rows[0]["id"].ToString());
                lm.lastIP = ip;
                // Both fields come only from the IP classification, so address holds a label such
                // as LAN or public and remark adds the address family.
                lm.address = GetIPInfo.GetIPAddress(lm.lastIP);
                lm.remark = GetIPInfo.GetIPAddressInfo(lm.lastIP);
                lm.lastTime = curTime;
                LoginLogBLL.InsertData(lm);

                // Response.Redirect(url) ends the request by default, so nothing after this line
                // runs on success.
                Response.Redirect("main.aspx");
            }
            else
            {
                txtPass.Text = "";
                txtCheck.Text = "";
                Response.Write("<script>alert('用户名或密码不正确！')</script>");
            }
        }
    }
}

/// <summary>
/// 管理后台框架页 (~/admin/main.aspx)：左 admin_menu.aspx，右 rightMain。
/// </summary>
public class admin_main : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
    }
}
