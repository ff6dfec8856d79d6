/*
 * Agent login page. Each load first runs Checks.CheckView on the request host. When that check
 * fails, the page clears the admin, user and agent sessions and ends the response with a notice. A
 * login must pass the empty-field and captcha checks and match the name and MD5-hashed password.
 * It then stores the agent's details in session, records the client IP on the agent and in the
 * login log, and redirects to main.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Sys;
using SystemBLL.Sys;
using SystemModel.Agent;
using SystemBLL.Agent;

public partial class agent_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This check runs on postbacks too, and Response.End stops the request, so the login
        // handler never runs for a host that fails it.
        if (!Checks.CheckView(Request.Url.Host))
        {
            Session["adminID"] = null;
            Session["userID"] = null;
            Session["agentID"] = null;
            Response.Write("无权访问！请联系：<a href=\"http://www.vendor.example/?" + Checkurl.CounstsUrl() + "\" target=\"_blank\"><span style=\"color: #000000\">www.vendor.example</span></a>");
            Response.End();
        }
    }





    protected void Btn_Login_Click(object sender, EventArgs e)
    {
        if (txtUser.Text.Trim() == "")
        {
            Response.Write("<script>alert('用户名名不能为空！')</script>");
        }
        else if (txtPass.Text.Trim() == "")
        {
            Response.Write("<script>alert('密码不能为空！')</script>");
        }
        else if (txtCheck.Text.Trim() == "")
        {
            // The password and captcha boxes are cleared, so a failed attempt needs both entered
            // again.
            txtPass.Text = "";
            txtCheck.Text = "";
            Response.Write("<script>alert('验证码不能为空！')</script>");
        }
        else if (Convert.ToString(Session["checkcode"]) != txtCheck.Text.Trim().ToUpper())
        {
            // The input is upper-cased before comparing, so the stored code must be upper case. A
            // missing code reads as "" and never matches the non-empty input.
            txtPass.Text = "";
            txtCheck.Text = "";
            Response.Write("<script>alert('验证码不正确！')</script>");
        }
        else
        {
            AgentInfoModel aim = new AgentInfoModel();
            aim.agentName = txtUser.Text.Trim();
            // Only the hash reaches Login, so stored passwords must hold the same
            // Encrypt.MD5Encrypt output.
            aim.password = Encrypt.MD5Encrypt(txtPass.Text.Trim());
            DataSet ds = AgentInfoBLL.Login(aim);
            if (ds.Tables["ds"].Rows.Count > 0)
            {
                Session["agentID"] = ds.Tables["ds"].Rows[0]["id"].ToString();
                Session["agentName"] = ds.Tables["ds"].Rows[0]["agentName"].ToString();
                Session["name"] = ds.Tables["ds"].Rows[0]["name"].ToString();
                // listIP and listTime come from the row read before UpdateListInfo, so the session
                // keeps the previous login's values.
                Session["listIP"] = ds.Tables["ds"].Rows[0]["listIP"].ToString();
                Session["listTime"] = ds.Tables["ds"].Rows[0]["listTime"].ToString();

                // When HTTP_VIA marks a proxied request, the forwarded address is preferred, with
                // REMOTE_ADDR as the fallback if it is absent. X-Forwarded-For may hold a
                // comma-separated chain of addresses.
                if (Request.ServerVariables["HTTP_VIA"] != null)
                {
                    aim.listIP = Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.ServerVariables["REMOTE_ADDR"];
                }
                else
                {
                    aim.listIP = Request.ServerVariables["REMOTE_ADDR"];
                }

                int rt = AgentInfoBLL.UpdateListInfo(aim);

                LoginLogModel lm = new LoginLogModel();
                // Type 2 tags the entry, and userID holds the agent's ID here.
                lm.type = 2;
                lm.userID = int.Parse(ds.Tables["ds"].Rows[0]["id"].ToString());
                if (Request.ServerVariables["HTTP_VIA"] != null)
                {
                    lm.lastIP = Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.ServerVariables["REMOTE_ADDR"];
                }
                else
                {
                    lm.lastIP = Request.ServerVariables["REMOTE_ADDR"];
                }

                DateTime curTime = System.DateTime.Now;
                // Both lookups use the address chosen above.
                lm.address = GetIPInfo.GetIPAddress(lm.lastIP);
                lm.remark = GetIPInfo.GetIPAddressInfo(lm.lastIP);
                lm.lastTime = curTime;

                int lastRt = LoginLogBLL.InsertData(lm);

                // Redirect ends the response, so nothing after it runs.
                Response.Redirect("main.aspx");
            }
            else
            {
                Response.Write("<script>alert('用户名或密码不正确！');top.location = 'Default.aspx';</script>");
            }
        }
    }
    protected void Btn_Reg_Click(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("../AgentReg.aspx");
    }
}
