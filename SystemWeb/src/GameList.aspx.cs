/*
 * Lists a logged-in user's games in a grid and lets the user save new sort numbers. Page_Load
 * needs a session userID and stores either the query-string type or, if reading type throws, the
 * gid in ViewState. InitData reads that ViewState to choose between GetGames and GetShareList.
 * btnEdit_Click writes each row's sort value through UpdateSort and then calls InitData to rebind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL.Game;
using SystemModel.Game;
using System.Data;
using System.Net.Sockets;

public partial class UserApp_GameList : System.Web.UI.Page
{
    /// <summary>
    /// CheckUser fills this from Session on every request, and both InitData and btnEdit_Click pass
    /// it in their models.
    /// </summary>
    int userID = 0;
    protected string type = "游戏列表";

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            // The value -1 selects the shared-group mode in InitData. It stays only when reading
            // the type query value throws, for example when type is absent and Trim meets null.
            ViewState["type"] = "-1";

            try
            {
                string gameType = Request.QueryString["type"].Trim();
                ViewState["type"] = gameType;
            }
            catch
            {
                string groupId = Request.QueryString["gid"].Trim();
                ViewState["gid"] = groupId;
            }
            InitData();
        }
    }

    private void CheckUser()
    {
        try
        {
            // A missing session entry or a non-numeric value throws. The catch then writes a
            // login-timeout alert, sends the top window to Default.aspx and ends the response.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }
    //加载页面数据
    private void InitData()
    {
        DataSet ds = null;
        GameInfoModel gameModel = new GameInfoModel();
        gameModel.userID = userID;
        try
        {
            if (ViewState["type"].ToString() != "-1")
            {
                gameModel.gameType = Int32.Parse(ViewState["type"].ToString());
                ds = GameInfoDLL.GetGames(gameModel);
            }
            else
            {
                gameModel.gameType = -1;
                gameModel.groupid = ViewState["gid"].ToString();
                ds = GameInfoDLL.GetShareList(gameModel);
            }
        }
        catch
        {
            Response.Write("<script>alert('参数错误！');location.href = '../default.aspx';</script>");
            Response.End();
        }

        // With no rows, one blank row is added so the grid still renders its columns. That row's
        // cells are then merged into a single cell spanning every column with a no-data message,
        // and the save button is hidden.
        if (ds.Tables["ds"].Rows.Count == 0)
        {
            ds.Tables["ds"].Rows.Add(ds.Tables["ds"].NewRow());

            MGrid.DataSource = ds.Tables["ds"];
            MGrid.DataBind();

            int columnCount = MGrid.Rows[0].Cells.Count;
            MGrid.Rows[0].Cells.Clear();
            MGrid.Rows[0].Cells.Add(new TableCell());
            MGrid.Rows[0].Cells[0].ColumnSpan = columnCount;
            MGrid.Rows[0].Cells[0].Text = "当前没有符合条件的数据！";

            MGrid.RowStyle.HorizontalAlign = HorizontalAlign.Center;

            btnEdit.Visible = false;
        }
        else
        {
            MGrid.DataSource = ds.Tables["ds"];
            MGrid.DataBind();
        }
    }

    protected void btnEdit_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < MGrid.Rows.Count; i++)
        {
            int sort = 0; int id = 0; int iss = 0;

            try
            {
                // Column 0 of each row holds the game id, and txtSort holds the new order. A row
                // whose values do not parse is skipped silently by the empty catch.
                sort = int.Parse(((TextBox)MGrid.Rows[i].FindControl("txtSort")).Text.Trim());
                id = int.Parse(MGrid.Rows[i].Cells[0].Text.Trim());

                GameInfoModel model = new GameInfoModel();
                model.id = id;
                model.sort = sort;
                model.userID = userID;

                int count = GameInfoDLL.UpdateSort(model);

            }
            catch
            { }

        }
        InitData();
    }

    protected void MGrid_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowIndex > -1)
        {
        }
    }

    //判断是否在线
    private bool TestSocket(string hostIp, int port)
    {
        bool isConnected = true;
        try
        {
            TcpClient client = new TcpClient();
            client.SendTimeout = 200;
            client.Connect(hostIp, port);
        }
        catch
        {
            isConnected = false;
        }
        return isConnected;
    }
}
