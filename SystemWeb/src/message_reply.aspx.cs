/*
 * Admin dialog for replying to a complaint found by the numeric id request value. The first load
 * shows the sent message and any existing reply. A request carrying hidpost=1 saves the reply with
 * the current time, reloads the parent frame's message list and closes the dialog.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class admin_admin_message_reply : BasePage
{
    private int id = 0;
    public string content = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        // A missing or non-numeric id skips everything, so the page renders empty.
        if (int.TryParse(Request["id"], out id))
        {
            if (!IsPostBack)
            {
                SystemModel.Sys.CompLaintsModel model = new SystemModel.Sys.CompLaintsModel();
                model.id = id;
                DataSet ds = SystemBLL.Sys.CompLaintsBLL.GetList(model);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    content = ds.Tables[0].Rows[0]["sendMsg"].ToString();
                    // An existing reply is preloaded so saving again overwrites it.
                    replyData.Value = ds.Tables[0].Rows[0]["replyMsg"].ToString();
                }
            }

            // This flag is checked on every request, not just postbacks, so a request carrying
            // hidpost=1 saves at once.
            if (Request["hidpost"] == "1")
            {
                SystemModel.Sys.CompLaintsModel replyModel = new SystemModel.Sys.CompLaintsModel();
                // The reply is read from the raw request value named replyData.
                replyModel.replyMsg = Request["replyData"];
                replyModel.replyDate = DateTime.Now;
                replyModel.id = id;

                //执行提交
                int updatedRows = SystemBLL.Sys.CompLaintsBLL.UpdateData(replyModel);
                // Session["type"] must be set, or ToString throws before the script is written.
                Response.Write("<script>parent.rightMain.location.href = 'admin_Messages.aspx?type=" + Session["type"].ToString() + "';window.top.art.dialog({ id: 'reply' }).close();</script>");
                Response.End();
            }
        }
    }
}
