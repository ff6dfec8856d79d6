/*
 * Lets a logged-in user choose which of their groups the game given by gameid is shared with. The
 * first load reads the game's name and group id, then binds the user's groups to MGrid. While rows
 * bind, a row's checkbox is ticked when its group id equals an id returned by GameInfoDLL.GetList
 * for this game and user. The button then adds a ShareGameBll record for each ticked row that has
 * none, deletes the record for each unticked row, and reloads the page. CheckUser fills userID
 * from Session at the start of every request.
 */
using System;
using System.Data;

using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.Game;

public partial class UserApp_ShareGame : System.Web.UI.Page
{
    /// <summary>
    /// Set by CheckUser on every request; when the session lookup fails, Response.End stops the
    /// request before this value is used.
    /// </summary>
    private int userID = 0;
    private int gameID = 0;
    /// <summary>
    /// Protected so the markup can print it; InitData fills it on the first load only.
    /// </summary>
    protected string gameName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            // Parsed once and kept in ViewState, so row binding and btnShare_Click reuse it on
            // postback.
            ViewState["gameid"] = int.Parse(Request.QueryString["gameid"].Trim());
            InitData();
            InitGroupData();
        }
    }
    private void CheckUser()
    {
        try
        {
            // A missing session value makes ToString throw, and the catch turns that into a script
            // redirect to the login page.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登超陆时！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }
    private void InitData()
    {
        GameInfoModel model = new GameInfoModel();
        model.id = int.Parse(ViewState["gameid"].ToString());
        model.userID = userID;
        DataSet ds = SystemBLL.Game.GameInfoDLL.GetGames(model);
        if (ds.Tables["ds"].Rows.Count < 1)
        {
            Response.Write("<script>alert('该分区不存在！');location.href = '" + Request.UrlReferrer.ToString() + "';</script>");
        }
        else
        {
            gameName = ds.Tables["ds"].Rows[0]["gameName"].ToString();
            // The hidden field passes the game's current group id to the client.
            hidGroupID.Value = ds.Tables["ds"].Rows[0]["groupid"].ToString().Trim();
        }
    }
    /// <summary>
    /// Binds MGrid to the share list for this game and user, replacing whatever InitGroupData bound
    /// to the same grid.
    /// </summary>
    private void InitShareData()
    {
        GameInfoModel model = new GameInfoModel();
        model.id = int.Parse(ViewState["gameid"].ToString());
        model.userID = userID;
        DataSet ds = SystemBLL.Game.GameInfoDLL.GetShareList(model);
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind();
    }
    private void InitGroupData()
    {
        GroupsModel model = new GroupsModel();
        model.userID = userID;
        DataSet ds = SystemBLL.Game.GroupsBLL.GetList(model);
        // With no groups, one blank row is bound so the grid renders, and its cells are then
        // merged into one spanning notice cell; that row has no number in cell 1, which is why
        // both handlers stop when the parse fails.
        if (ds.Tables["ds"].Rows.Count == 0)
        {
            ds.Tables["ds"].Rows.Add(ds.Tables["ds"].NewRow());
            MGrid.DataSource = ds.Tables["ds"];
            MGrid.DataBind();
            int colNum = MGrid.Rows[0].Cells.Count;
            MGrid.Rows[0].Cells.Clear();
            MGrid.Rows[0].Cells.Add(new TableCell());
            MGrid.Rows[0].Cells[0].ColumnSpan = colNum;
            MGrid.Rows[0].Cells[0].Text = "当前没有分组！";
            MGrid.RowStyle.HorizontalAlign = HorizontalAlign.Center;
        }
        else
        {
            MGrid.DataSource = ds.Tables["ds"];
            MGrid.DataBind();
        }
    }
    protected void MGrid_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // GridView gives header and footer rows a RowIndex of -1, and they hold no group id.
        if (e.Row.RowIndex > -1)
        {
            for (int i = 0; i < MGrid.Rows.Count + 1; i++)
            {
                int groupID;
                if (!int.TryParse(e.Row.Cells[1].Text, out groupID)) break; //没有分组时的空行

                if (groupID == 126)
                {
                    GameInfoModel gameModel = new GameInfoModel();
                }

                //向是否选中获取 数据
                GameInfoModel infomodel = new GameInfoModel();
                infomodel.id = int.Parse(ViewState["gameid"].ToString());
                infomodel.userID = userID;
                //根据游戏ID查找
                DataSet infods = SystemBLL.Game.GameInfoDLL.GetList(infomodel);
                // Ticks CheckBox1 when any returned id equals this row's group id; rows with no
                // match keep the checkbox state set in the markup.
                for (int j = 0; j < infods.Tables["ds"].Rows.Count; j++)
                {
                    int id = int.Parse(infods.Tables["ds"].Rows[j]["id"].ToString());
                    if (groupID == int.Parse(infods.Tables["ds"].Rows[j]["id"].ToString()))
                    {
                        CheckBox cb = e.Row.FindControl("CheckBox1") as CheckBox;
                        cb.Checked = true;
                    }
                }
            }
        }
       
    }
    protected void btnShare_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < MGrid.Rows.Count; i++)
        {
            int groupID;
            if (!int.TryParse(MGrid.Rows[i].Cells[1].Text.Trim(), out groupID)) break; //没有分组时的空行
            //能否查到勾选的元素
            CheckBox chkShare = (CheckBox)MGrid.Rows[i].Cells[0].FindControl("CheckBox1");
            ShareGameModel model = new ShareGameModel();
            model.gameID = int.Parse(ViewState["gameid"].ToString());
            model.groupID = groupID;
            // A ticked row gets a record only when Exists reports none, so saving again adds no
            // second record; an unticked row has its record deleted whether one exists or not.
            if (chkShare.Checked)
            {
               
                bool exists = SystemBLL.Game.ShareGameBll.Exists(model);
                if (!SystemBLL.Game.ShareGameBll.Exists(model))
                {
                    SystemBLL.Game.ShareGameBll.InsertData(model); //插入

                }
            }
            else
            {
                SystemBLL.Game.ShareGameBll.DeleteData(model); //移除
            } 
        }
        // After saving, the page reloads with the same gameid, so the checkboxes are rebuilt from
        // the stored shares.
        Response.Write("<script>alert('设置成功！');location.href = 'ShareGame.aspx?gameid=" + ViewState["gameid"].ToString() + "';</script>");
        Response.End();
    }
}
