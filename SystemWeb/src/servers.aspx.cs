/*
 * Lists the signed-in user's game servers with filters and paging, and handles deleting,
 * bulk-deleting and reordering them. The page derives from BasePage, so CheckUser fills userID and
 * UserNAME before any action runs. A delete requested with action=del is handled on every request,
 * before any binding. After a successful delete, a command built from the user's secret key, the
 * game path and a hash is sent over TCP to the game's host. goUrl and goBack end the response, so
 * no list binding follows an action.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class UserApp_servers : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (Request["action"] == "del")
        {
            int gameid = 0;
            if (int.TryParse(Request["gameid"], out gameid))
            {
                // The record is loaded before DeleteData so that its host, port and gamePath are
                // still at hand for the command sent afterwards.
                SystemModel.Game.GameInfoModel gameinfo = SystemBLL.Game.GameInfoDLL.GetModel(gameid);
                gameinfo.id = gameid;
                gameinfo.userID = userID;
                int row = SystemBLL.Game.GameInfoDLL.DeleteData(gameinfo);
                SystemModel.User.UserInfoModel userinfo = SystemBLL.User.UserInfoBLL.GetModel(userID);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(userinfo.secretkey);
                // The command has the form secretkey^gamePath^delete^hash, where the hash is MD5
                // of the secret key followed by the user name.
                sb.Append("^" + gameinfo.gamePath + "^delete");
                sb.Append("^" + SystemComm.Utils.MD5(userinfo.secretkey + UserNAME, false));

                if (row > 0)
                {
                    //执行SDK命令
                    System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient();
                    bool sent = false;
                    try
                    {
                        // Connect
                        client.Connect(System.Net.IPAddress.Parse(gameinfo.host), gameinfo.port);
                        // The stream's read timeout is set to 20000 ms, so waiting for the reply
                        // byte takes at most 20 seconds.
                        System.Net.Sockets.NetworkStream netStream = client.GetStream();
                        // Setup a timeout
                        netStream.ReadTimeout = 20000;
                        //Send command
                        byte[] cmd = System.Text.Encoding.Default.GetBytes(sb.ToString());
                        // Encoding.Default uses the server's ANSI code page, so the bytes sent for
                        // the key and path depend on that setting.
                        netStream.Write(cmd, 0, cmd.Length);
                        // read buffer
                        if ((byte)'1' == netStream.ReadByte()) sent = true;
                    }
                    catch
                    {
                        // Any connection, write or read error is caught here, and the success
                        // message and redirect below run in either case.
                        sent = false;
                    }

                    Msg("删除成功");
                    goUrl("servers.aspx");
                }
                else
                {
                    Msg("删除失败");
                    goUrl("servers.aspx");
                }
            }
            else
            {
                Msg("参数错误");
                goBack();
            }
        }
        if (!IsPostBack)
        {
            SystemModel.Game.GroupsModel groupModel = new SystemModel.Game.GroupsModel();
            groupModel.id = 0;
            groupModel.userID = userID;
            System.Data.DataSet ds = SystemBLL.Game.GroupsBLL.GetList(groupModel);
            dpdGameGroup.DataSource = ds.Tables[0].DefaultView;
            dpdGameGroup.DataTextField = "groupName";
            dpdGameGroup.DataValueField = "id";
            dpdGameGroup.DataBind();

            // Before any game type is chosen, the template list holds only this item, whose value
            // 0 GameListBind converts to TempletID 0.
            dpdTemplet.Items.Insert(0, new System.Web.UI.WebControls.ListItem("所有配置", "0"));
            this.GameListBind(1);
        }
    }
    //游戏列表
    private void GameListBind(int pageindex)
    {
        SystemModel.Game.GameInfoModel model = new SystemModel.Game.GameInfoModel();
        model.id = 0;
        model.userID = userID;
        model.gameType = Convert.ToInt32(dpdGameType.SelectedValue);
        model.groupid = dpdGameGroup.SelectedValue;
        model.TempletID = Convert.ToInt32(dpdTemplet.SelectedValue);
        System.Data.DataSet ds = SystemBLL.Game.GameInfoDLL.GetGames(model);

        // GetPagedTable cuts the full result down to the requested page, while RecordCount gets
        // the total row count so the pager can work out its page count.
        System.Data.DataTable tempdt = SystemComm.Pager.GetPagedTable(ds.Tables[0], pageindex, ListPage.PageSize);

        ListPage.RecordCount = ds.Tables[0].Rows.Count;
        repList.DataSource = tempdt;
        repList.DataBind();
    }
    protected void ListPage_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        this.GameListBind(e.NewPageIndex);
    }
    protected void dpdGameType_SelectedIndexChanged(object sender, EventArgs e)
    {
        System.Data.DataSet ds = new System.Data.DataSet();
        // Game type "3" takes its templates from TemplateSQLBLL, and all other types take them
        // from TemplateBLL filtered by game type; getTempName makes the same split.
        if (dpdGameType.SelectedValue == "3")
        {
            ds = SystemBLL.Template.TemplateSQLBLL.GetList("userid=" + userID);
        }
        else
        {
            int gameType = 0;
            // A non-numeric value leaves gameType at 0.
            int.TryParse(dpdGameType.SelectedValue, out gameType);
            ds = SystemBLL.Template.TemplateBLL.Temp_GetList("gametype=" + gameType + " and userid=" + userID);
        }
        dpdTemplet.DataSource = ds.Tables[0].DefaultView;
        dpdTemplet.DataTextField = "TemplateName";
        dpdTemplet.DataValueField = "ID";
        dpdTemplet.DataBind();

        dpdTemplet.Items.Insert(0, new System.Web.UI.WebControls.ListItem("所有配置", "0"));
    }
    protected void referButton_Click(object sender, EventArgs e)
    {
        this.GameListBind(1);
    }
    public string getTempName(object gameType, object tempID)
    {
        string tempName = "";
        if (gameType.ToString() == "3")
        {
            SystemModel.Template.TemplateSQLModel m = SystemBLL.Template.TemplateSQLBLL.GetModel(Convert.ToInt32(tempID));
            tempName = m.templatename;
        }
        else
        {
            SystemModel.Template.TemplateModel m = SystemBLL.Template.TemplateBLL.Temp_GetModel(Convert.ToInt32(tempID));
            tempName = m.TemplateName;
        }
        return tempName;
    }
    protected void deleteServers_Click(object sender, EventArgs e)
    {
        // goBack ends the response, so the Split below is not reached when serverid is missing.
        if (Request["serverid"] == null)
        {
            Msg("参数错误");
            goBack();
        }
        // serverid carries a comma-separated list of ids such as "3,7,9"; entries that do not
        // parse as numbers are skipped.
        string[] serverIds = Request["serverid"].Split(',');
        foreach (string item in serverIds)
        {
            int gameId = 0;
            if (int.TryParse(item, out gameId))
            {
                SystemModel.Game.GameInfoModel gameinfo = new SystemModel.Game.GameInfoModel();
                gameinfo.id = gameId;
                gameinfo.userID = userID;
                SystemBLL.Game.GameInfoDLL.DeleteData(gameinfo);
            }
        }
        Msg("删除分区成功");
        goUrl("servers.aspx");
    }
    protected void saveIndex_Click(object sender, EventArgs e)
    {
        foreach (string key in Request.Form.Keys)
        {
            // A key such as sort_12 yields game id 12, and the value posted under that key becomes
            // that game's sort number.
            if (key.IndexOf("sort_") > -1)
            {
                string[] parts = key.Split('_');
                string gameid = parts[1];

                SystemModel.Game.GameInfoModel gameinfo = new SystemModel.Game.GameInfoModel();
                gameinfo.userID = userID;
                gameinfo.id = Convert.ToInt32(gameid);
                gameinfo.sort = Convert.ToInt32(Request[key]);//sort值
                SystemBLL.Game.GameInfoDLL.UpdateSort(gameinfo);
            }
        }
        Msg("保存分区排序成功");
        goUrl("servers.aspx");
    }
}
