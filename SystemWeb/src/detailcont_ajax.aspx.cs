/*
 * Returns one message's complaint type and description to a script as "type|description". The
 * message must belong to the user who is logged in; any other case, including a bad id, yields
 * just "|". Reading a message also calls SwitchMessageBoard with 1 for it.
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
using System.Net.Mail;
using System.Text.RegularExpressions;
using SystemBLL.Messageboard;

public partial class UserApp_detailcont_ajax : System.Web.UI.Page
{
    protected int userID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Caching is turned off, so each request fetches the current text and makes the switch
        // call again.
        Response.CacheControl = "no-cache";
        Response.Expires = -1;
        CheckUser();

        string msgID = Request["mid"];
        string type = string.Empty;
        string content = string.Empty;
        // Leading zeros pass, e.g. "007" gives 7. A digit string beyond int range makes
        // Convert.ToInt32 throw OverflowException.
        if (!string.IsNullOrEmpty(msgID) && IsNumeric(msgID))
        {
            DataSet ds = MessageboardBLL.GetOneMessageDS(Convert.ToInt32(msgID));
            // The IDs are compared as strings, so the message's userid column must print exactly
            // like the session ID.
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["userid"].ToString() == userID.ToString())
            {
                type = ds.Tables[0].Rows[0]["complaintstype"].ToString();
                content = ds.Tables[0].Rows[0]["detaileddescription"].ToString();

                bool isOK = MessageboardBLL.SwitchMessageBoard(Convert.ToInt32(msgID), 1);
            }
        }
        Response.Write(type + "|" + content);
        Response.End();
    }

    private void CheckUser()
    {
        try { userID = Convert.ToInt32(Session["userID"].ToString()); }
        catch { Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>"); Response.End(); return; }
    }

    private static bool IsNumeric(string str)
    {
        // The pattern needs at least one digit and nothing else: no sign, space or decimal point.
        Regex reg = new Regex(@"^[0-9]\d*$");
        return reg.IsMatch(str);
    }
}
