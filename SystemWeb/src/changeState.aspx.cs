/*
 * Answers a request with a short JSON string that turns one pay-list entry (pid) on or off for the
 * logged-in user. It reads id, s (the current status) and bid from the request. With bid 0, it
 * inserts a user pay-list row that carries the new status and the percentage read from
 * GetUserPayList. Any other bid updates the status of the existing row for this pid and user. The
 * action field reports the new state: "true" for on and "false" for off.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using SystemModel.Game;

public partial class UserApp_changeState : System.Web.UI.Page
{
    private int userID = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }
    private void CheckUser()
    {
        try
        {
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
    private void InitData()
    {
        int id = 0;
        // Starts at 3, which fails the currentStatus < 2 test; a parse failure is also answered
        // directly by the catch with the error JSON.
        int currentStatus = 3;
        int bid = 0;
        string action = string.Empty;
        try
        {
            id = int.Parse(Request["id"].Trim());
            currentStatus = int.Parse(Request["s"].Trim());
            bid = int.Parse(Request["bid"].Trim());
        }
        catch
        {
            Response.Write("{\"result\":\"false\",\"action\":\"" + action + "\",\"msg\":\"参数错误！\"}");
            Response.End();
        }
        // Only statuses below 2 pass, and each is flipped: 1 becomes 0 (off, action false), and 0
        // or any negative value becomes 1 (on, action true).
        if (id > 0 && currentStatus < 2)
        {
            if (bid == 0)
            {
                PayListModel model = new PayListModel();
                model.userID = userID;
                model.pid = id;
                if (currentStatus == 1)
                {
                    //0代表关闭
                    model.status = 0;
                    action = "false";
                }
                else
                {
                    model.status = 1;
                    action = "true";
                }
                PayListModel amodel = new PayListModel();
                amodel.pid = id;
                amodel.userID = userID;
                DataSet paylistds = SystemBLL.Game.PayListDLL.GetUserPayList(amodel);
                // The new row takes its percentage from the first row that GetUserPayList returns
                // for this pid and user.
                model.percentage = float.Parse(paylistds.Tables["ds"].Rows[0]["percentage"].ToString());
                int result = SystemBLL.Game.PayListDLL.InsertUserPayList(model);
                // Response.End stops the page right after the JSON, so no page markup follows it.
                Response.Write("{\"result\":\"true\",\"action\":\"" + action + "\"}");
                Response.End();
            }
            else
            {
                PayListModel amodel = new PayListModel();
                amodel.pid = id;
                amodel.userID = userID;
                if (currentStatus == 1)
                {
                    //0代表关闭
                    amodel.status = 0;
                    action = "false";
                }
                else
                {
                    amodel.status = 1;
                    action = "true";
                }
                int result = SystemBLL.Game.PayListDLL.UpdateUserPayStatus(amodel);
                Response.Write("{\"result\":\"true\",\"action\":\"" + action + "\"}");
                Response.End();
            }
        }
        else
        {
            Response.Write("{\"result\":\"false\",\"action\":\"" + action + "\",\"msg\":\"参数错误！\"}");
            Response.End();
        }
    }
}
