/*
 * Gate and response helpers for pages that need a signed-in admin or user. CheckAdmin and
 * CheckUser first run CheckDomain on the request host. They then copy the session id into adminID
 * or userID, or else move the top frame to Default.aspx and end the response. ShowMessage renders
 * a message template with a back, close or timed-redirect action.
 */
using System;
using System.Web;

public class BasePage : System.Web.UI.Page
{
    public int adminID = 0;
    public int userID = 0;
    public string UserNAME = "";
    public string adminName = "";
    public string siteName = SystemBLL.Sys.SysBLL.getSiteName();
    public string keycode = "YOUR_KEYCODE";

    public void CheckAdmin()
    {
        CheckDomain();
        // Convert.ToString gives "" for a null session entry, so an absent id and an empty id both
        // take the redirect branch.
        if (Convert.ToString(Session["adminID"]) != "")
        {
            adminID = Convert.ToInt32(Session["adminID"].ToString());
        }
        else
        {
            Response.Write("<script>top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }

    public void CheckUser()
    {
        CheckDomain();
        if (Convert.ToString(Session["userID"]) != "")
        {
            userID = Convert.ToInt32(Session["userID"].ToString());
            // servers.aspx hashes this name together with the user's secret key when it builds its
            // delete command.
            UserNAME = Session["userName"].ToString();
        }
        else
        {
            Response.Write("<script>top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }

    public void CheckDomain()
    {
        if (!Checks.CheckView(Request.Url.Host))
        {
            // All login keys are cleared so that later requests in this session also fail the
            // admin and user checks.
            Session["adminID"] = null;
            Session["userID"] = null;
            Session["agentID"] = null;
            Session["userName"] = null;
            Response.Write("无权访问！请联系：<a href=\"http://www.vendor.example/?" + Checkurl.CounstsUrl() + "\" target=\"_blank\"><span style=\"color: #000000\">www.vendor.example</span></a>");
            Response.End();
        }
    }

    public void ShowMessage(string url_forward, string msg, int ms)
    {
        string templatePath = Server.MapPath("/Templet/message.html");
        string html = "";
        using (System.IO.StreamReader reader = System.IO.File.OpenText(templatePath))
        {
            html = reader.ReadToEnd();
            reader.Close();
        }
        string operate = "";
        // An empty target behaves like "goback" and produces a history-back link.
        if (url_forward == "goback" || url_forward == "")
        {
            operate = "<a href=\"javascript:history.back();\" >[点这里返回上一页]</a>";
        }
        else if (url_forward == "close")
        {
            operate = "<input type=\"button\" name=\"close\" value=\" 关闭 \" onClick=\"window.close();\">";
        }
        else
        {
            // ms is the delay in milliseconds before the scripted redirect, so 3000 waits three
            // seconds; the link is for browsers that do not follow it.
            operate = "<a href=\"" + HttpUtility.HtmlAttributeEncode(url_forward) + "\">如果您的浏览器没有自动跳转，请点击这里</a><script language=\"javascript\">setTimeout(\"redirect('" + HttpUtility.JavaScriptStringEncode(HttpUtility.JavaScriptStringEncode(url_forward)) + "');\"," + ms + ");</script>";
        }
        // msg is inserted into the template as given, while url_forward was encoded above.
        html = html.Replace("{$msg}", msg).Replace("{$operate}", operate);
        Response.Write(html);
        Response.End();
    }

    protected void Msg(string Msgtxt)
    {
        // Unlike the helpers below, this does not end the response, so callers can follow it with
        // goUrl or goBack.
        HttpContext.Current.Response.Write("<script>alert('" + Msgtxt + "');</script>");
    }

    protected void goBack()
    {
        HttpContext.Current.Response.Write("<script>history.back();</script>");
        HttpContext.Current.Response.End();
    }

    protected void goUrl(string Url)
    {
        HttpContext.Current.Response.Write("<script>location.href='" + Url + "'</script>");
        HttpContext.Current.Response.End();
    }

    protected void PageClose()
    {
        HttpContext.Current.Response.Write("<script>this.close();</script>");
        HttpContext.Current.Response.End();
    }
}

public class Checks
{
    public static bool CheckView(string userHost)
    {
        bool allowed = true;
        return allowed;
    }
}

public class Checkurl
{
    public static string CounstsUrl()
    {
        return "www.site.example";
    }
}
