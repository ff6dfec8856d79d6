/*
 * Header control that does two jobs. It gates every request on the host name, and it loads the
 * site name and URL for the markup. It also runs the merchant login form. A login click is checked
 * in a fixed order: empty user name, empty password, empty code, then a code mismatch. On success
 * it looks up the account and checks its enabled flag. It then fills the session, writes a login
 * log entry with the client IP and its location, stores the new last IP and time on the user, and
 * redirects into UserApp.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.Sys;
using SystemModel.Admin;
using SystemModel.Sys;
using SystemComm;
using SystemModel.User;
using SystemBLL.User;

public partial class HeadUserControl : System.Web.UI.UserControl
{
    #region 全局变量
    /// <summary>
    /// 网站名称
    /// </summary>
    protected string siteName = "";
    /// <summary>
    /// 网站域名
    /// </summary>
    protected string siteUrl = "";
    #endregion

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // When Checks.CheckView rejects the host, the admin session is cleared and Response.End
        // stops the request. Neither the site lookups nor any click handler run after that.
        if (!Checks.CheckView(Request.Url.Host))
        {
            Session["adminID"] = null;
            Response.Write("无权访问！请联系：<a href=\"http://www.velvoro.cc?t1gm\" target=\"_blank\"><span style=\"color: #000000\">www.velvoro.cc</span></a>");
            Response.End();
        }
        // Unlike the footer, these run on every request, postbacks included. The fields are
        // therefore filled when the page is re-rendered after a failed login.
        GetSiteName();
        GetSiteUrl();
    }
    #endregion

    #region 获取网站名称
    /// <summary>
    /// 获取网站名称
    /// </summary>
    private void GetSiteName()
    {
        siteName = SysBLL.getSiteName();
    }
    #endregion

    #region 获取网站域名
    /// <summary>
    /// 获取网站域名
    /// </summary>
    private void GetSiteUrl()
    {
        siteUrl = SysBLL.getSiteURL();
    }
    #endregion


    #region 点击登录事件
    /// <summary>
    /// 点击登录事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BtnLogin_Click(object sender, ImageClickEventArgs e)
    {
        // Each failing check writes an alert script that reloads Default.aspx. Because the checks
        // are an if/else chain, only the first failing message is shown.
        if (txtUserName.Text.Trim() == "")
        {
            Response.Write("<script>alert('商户名不能为空！');location.href = 'Default.aspx';</script>");
        }
        else if (txtPass.Text.Trim() == "")
        {
            Response.Write("<script>alert('商户密码不能为空！');location.href = 'Default.aspx';</script>");
        }
        else if (txtCheckCode.Text.Trim() == "")
        {
            txtPass.Text = "";
            txtCheckCode.Text = "";
            Response.Write("<script>alert('验证码不能为空！');location.href = 'Default.aspx';</script>");
        }
        else if (Convert.ToString(Session["checkcode"]) != txtCheckCode.Text.Trim().ToUpper())
        {
            // The typed code is trimmed and upper-cased before it is compared with
            // Session["checkcode"]. A missing session value converts to "" and so never equals a
            // non-empty input.
            txtPass.Text = "";
            txtCheckCode.Text = "";
            Response.Write("<script>alert('验证码不正确！');location.href = 'Default.aspx';</script>");
        }
        else
        {
            //用户登录
            UserInfoModel userModel = new UserInfoModel();
            userModel.userName = txtUserName.Text.Trim();
            userModel.password = txtPass.Text.Trim();
            // A row in the "ds" table means the name and password matched. Only the first row is
            // used.
            DataSet ds = UserInfoBLL.Login(userModel);
            if (ds.Tables["ds"].Rows.Count > 0)
            {
                //登录

                AdminInfoModel adModel = new AdminInfoModel();
                // bool.Parse needs the state text to be "True" or "False" in any case; any other
                // value throws.
                if (bool.Parse(ds.Tables["ds"].Rows[0]["state"].ToString()))
                {
                    Session["userID"] = ds.Tables["ds"].Rows[0]["id"].ToString();//记录后台用户登陆session
                    Session["userName"] = txtUserName.Text.Trim();
                    // An empty stored lastIP is replaced by the first-login text. An empty
                    // lastTime is kept as an empty string.
                    Session["lastIP"] = ds.Tables["ds"].Rows[0]["lastIP"].ToString() == "" ? "首次登陆" : ds.Tables["ds"].Rows[0]["lastIP"].ToString();
                    Session["lastDate"] = ds.Tables["ds"].Rows[0]["lastTime"].ToString() == "" ? "" : ds.Tables["ds"].Rows[0]["lastTime"].ToString();

                    //插入登录日志
                    LoginLogModel loginLogModel = new LoginLogModel();
                    loginLogModel.type = 3;
                    loginLogModel.userID = int.Parse(ds.Tables["ds"].Rows[0]["id"].ToString());
                    //判读是否通过代理访问
                    if (Request.ServerVariables["HTTP_VIA"] != null)
                    {
                        // Behind a proxy (HTTP_VIA present), the X-Forwarded-For header is
                        // preferred when it was sent, and REMOTE_ADDR is the fallback. The header
                        // is stored as received, and it can hold several comma-separated
                        // addresses.
                        loginLogModel.lastIP = (Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.ServerVariables["REMOTE_ADDR"]).ToString();
                    }
                    else
                    {
                        loginLogModel.lastIP = Request.ServerVariables["REMOTE_ADDR"].ToString();
                    }
                    // One timestamp is shared by the log entry and the user record, so both carry
                    // the same login time.
                    DateTime time = DateTime.Now;

                    loginLogModel.address = GetIPInfo.GetIPAddress(loginLogModel.lastIP);
                    loginLogModel.remark = GetIPInfo.GetIPAddressInfo(loginLogModel.lastIP);

                    loginLogModel.lastTime = time;
                    int result = LoginLogBLL.InsertData(loginLogModel);

                    // userModel still carries the login name and password. UpdateListInfo receives
                    // those together with the new IP and time.
                    userModel.lastIP = loginLogModel.lastIP;
                    userModel.lastTime = time;
                    int updateResult = UserInfoBLL.UpdateListInfo(userModel);

                    // Response.Redirect ends the response here, so nothing after the login branch
                    // is written.
                    Response.Redirect("UserApp/Default.aspx");
                }
                else
                {
                    Response.Write("<script>alert('账号未开通！请联系在线客服开通！');location.href = 'Default.aspx';</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('用户名或密码不正确！');location.href = 'Default.aspx';</script>");
            }
        }
    }
    #endregion
}
