/*
 * Deletes a game for a logged-in user on the first request, taking the game id and a list type
 * from the query string, then alerts the outcome and sends the browser to the game list with that
 * type appended.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class UserApp_EditGame : System.Web.UI.Page
{
    private int userID = 0;
    private int gameID = 0;
    private string type = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            try
            {
                type = Request.QueryString["type"].Trim();
                gameID = int.Parse(Request.QueryString["gameid"].Trim());
                // The type is URL-encoded for the query string, then JavaScript-encoded because it
                // is spliced into a quoted script literal; a missing type or gameid, or an
                // unparsable id, throws into the parameter-error branch.
                type = "?type=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(type));
                DeleteData();
            }
            catch
            {
                Response.Write("<script>alert('参数错误！');history.go(-1);</script>");
            }
        }
    }
    /// <summary>
    /// 判断是否登陆
    /// </summary>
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
    /// <summary>
    /// 删除数据
    /// </summary>
    private void DeleteData()
    {
        SystemModel.Game.GameInfoModel model = new SystemModel.Game.GameInfoModel();
        model.id = gameID;
        // The session user id is sent with the game id to the delete call, and a result above zero
        // counts as success.
        model.userID = userID;
        int result = SystemBLL.Game.GameInfoDLL.DeleteData(model);
        if (result > 0)
        {
            Response.Write("<script>alert('删除成功！');location.href = 'GameList.aspx" + type + "';</script>");
        }
        else
        {
            Response.Write("<script>alert('删除失败！');location.href = 'GameList.aspx" + type + "';</script>");
        }
    }
}
