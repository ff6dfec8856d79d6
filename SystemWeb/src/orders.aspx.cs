/*
 * Lists the signed-in user's recharge orders filtered by the search form, with grid paging,
 * face-value and purchase-price totals, and an Excel export of the current result. The first load
 * fills the game, channel and group lists before searchdata runs, because searchdata parses their
 * selected values into the shared orderEntity filter. MoneyList and PriceList read that same
 * orderEntity, so they run after searchdata has filled it. The grid is rebound from a fresh query
 * on each search, page change and export, because dsData lives for only one request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL;
using SystemModel;
using SystemModel.Order;
using SystemBLL.Order;
using Aspose.Cells;

public partial class UserApp_orders : System.Web.UI.Page
{
    protected int userID = 0;
    /// <summary>
    /// 选定日期充值总金额
    /// </summary>
    protected float daymoney = 0;
    /// <summary>
    /// 充值面值统计
    /// </summary>
    protected float moneylist = 0;
    /// <summary>
    /// 进货价格统计
    /// </summary>
    protected float priceList = 0;
    /// <summary>
    /// 查询记录数量
    /// </summary>
    protected int recordnum = 0;
    /// <summary>
    /// Filled by searchdata and then read by MoneyList, PriceList and OrderBLL.GetOrderList, so the
    /// totals and the grid all use one set of conditions.
    /// </summary>
    OrderModel orderEntity = new OrderModel();
    protected DataSet dsData = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            startdate.Attributes["readonly"] = "true";
            enddate.Attributes["readonly"] = "true";
            // The default range covers today from midnight up to the current time; both boxes are
            // marked read-only in the browser.
            startdate.Text = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            enddate.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            GameList();
            PayTypeList();
            GroupList();
            // Totals are computed again after searchdata so that they also appear when the status
            // filter is 0, a case in which searchdata skips them.
            searchdata();
            MoneyList();
            PriceList();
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


    protected void Button1_Click(object sender, EventArgs e)
    {
        searchdata();
    }

    /// <summary>
    /// 搜索数据
    /// </summary>
    protected void searchdata()
    {

        try
        {
            orderEntity.userID = userID;
            orderEntity.orderNo = orderid.Text.Trim();
            orderEntity.gameUser = username.Text.Trim();
            orderEntity.dateBegin = startdate.Text.Trim();
            orderEntity.dateEnd = enddate.Text.Trim();
            orderEntity.sendCode = paynumber.Text.Trim();
            orderEntity.gameID = int.Parse(server.SelectedValue.Trim()); //游戏ID
            orderEntity.groupID = int.Parse(dropGroup.SelectedValue.Trim()); //组ID
            orderEntity.type = channel.SelectedValue.Trim(); //充值渠道

            try
            {
                // A status value that does not parse as a number becomes -1.
                orderEntity.status = int.Parse(status.SelectedValue.Trim());
            }
            catch
            {
                orderEntity.status = -1;
            }
        }
        catch
        {
            Response.Write("<script>alert('请输入正确的查询条件！');location.href = 'Order.aspx';</script>");
        }

        // When status is 0, the totals are not computed here, so on a postback they keep their
        // initial value of 0.
        if (orderEntity.status != 0)
        {
            MoneyList();
            PriceList();
        }
        dsData = OrderBLL.GetOrderList(orderEntity);
        if (dsData.Tables["ds"].Rows.Count == 0)
        {
            // An empty result still gets one blank row so that the grid renders a row. Its cells
            // are then merged into one cell spanning every column (nine columns become one cell
            // with ColumnSpan 9), which shows the no-data message.
            dsData.Tables["ds"].Rows.Add(dsData.Tables["ds"].NewRow());
            MGrid.DataSource = dsData.Tables["ds"];
            MGrid.DataBind();
            int columnCount = MGrid.Rows[0].Cells.Count;
            MGrid.Rows[0].Cells.Clear();
            MGrid.Rows[0].Cells.Add(new TableCell());
            MGrid.Rows[0].Cells[0].ColumnSpan = columnCount;
            MGrid.Rows[0].Cells[0].Text = "当前没有符合条件的数据！";
            MGrid.RowStyle.HorizontalAlign = HorizontalAlign.Center;
        }
        else
        {
            // recordnum is set only for real rows. It stays 0 when the placeholder row is used,
            // which lets savetoexcel refuse an empty export.
            recordnum = dsData.Tables["ds"].Rows.Count;
            MGrid.DataSource = dsData.Tables["ds"];
            MGrid.DataBind();
        }
    }

    protected void PageButtonClick(object sender, EventArgs e)
    {
        string arg = ((LinkButton)sender).CommandArgument;

        switch (arg)
        {
            case "Next":
                // Next and Prev keep the index between 0 and PageCount - 1; with five pages, Next
                // on index 4 leaves it at 4.
                if (MGrid.PageIndex < MGrid.PageCount - 1)
                    MGrid.PageIndex += 1;
                break;
            case "Prev":
                if (MGrid.PageIndex > 0)
                    MGrid.PageIndex -= 1;
                break;
            // The label "Fist" is compared literally with the button's CommandArgument.
            case "Fist":
                MGrid.PageIndex = 0;
                break;
            case "Last":
                MGrid.PageIndex = MGrid.PageCount - 1;
                break;
            default:
                MGrid.PageIndex = 0;
                break;
        }

        // The grid's data is not kept between requests, so the new page index takes effect only by
        // querying and binding again.
        searchdata();
    }

    #region 相关数据

    /// <summary>
    /// 数据绑定 已经创建的游戏名称
    /// </summary>
    private void GameList()
    {
        SystemModel.Game.GameInfoModel model = new SystemModel.Game.GameInfoModel();
        model.userID = userID;
        DataSet ds = SystemBLL.Game.GameInfoDLL.GetGames(model);
        server.DataSource = ds.Tables["ds"];
        server.DataTextField = "gameName";
        // The id column becomes the item value that searchdata parses as gameID; the first item
        // inserted below uses "0" for all areas.
        server.DataValueField = "id";
        server.DataBind();
        //给服务器下拉列表添加一个选项
        server.Items.Insert(0, new System.Web.UI.WebControls.ListItem("---所有分区---", "0"));
    }

    /// <summary>
    /// 充值渠道列表
    /// </summary>
    private void PayTypeList()
    {
        SystemModel.Game.PayListModel model = new SystemModel.Game.PayListModel();
        DataSet ds = SystemBLL.Game.PayListDLL.GetPayTypeInfo(model);
        channel.DataSource = ds.Tables["ds"];
        channel.DataTextField = "pname";
        channel.DataValueField = "pname";
        channel.DataBind();
        // The first item's value "0" is passed on by searchdata as the channel type when no
        // channel is picked.
        channel.Items.Insert(0, new System.Web.UI.WebControls.ListItem("---充值渠道---", "0"));
    }

    /// <summary>
    /// 分组列表
    /// </summary>
    private void GroupList()
    {
        SystemModel.Game.GroupsModel model = new SystemModel.Game.GroupsModel();
        model.userID = userID;
        DataSet ds = SystemBLL.Game.GroupsBLL.GetList(model);
        dropGroup.DataSource = ds.Tables["ds"];
        dropGroup.DataTextField = "groupName";
        dropGroup.DataValueField = "id";
        dropGroup.DataBind();
        // The all-groups item uses -1 rather than 0, so searchdata parses it as groupID -1.
        dropGroup.Items.Insert(0, new System.Web.UI.WebControls.ListItem("---所有分组---", "-1"));
    }

    private void DayMoney()
    {
        orderEntity.userID = userID;
        daymoney = OrderBLL.GetOrdersMoney(orderEntity);
    }
    private void MoneyList()
    {
        orderEntity.userID = userID;
        moneylist = OrderBLL.GetOrdersMoneyList(orderEntity);
    }

    private void PriceList()
    {
        orderEntity.userID = userID;
        priceList = OrderBLL.GetOrdersPriceList(orderEntity);
    }

    #endregion
    #region 导出订单数据到Excel表
    /// <summary>
    /// 导出订单数据到Excel表
    /// </summary>
    private void savetoexcel()
    {
        // Runs the search first so that dsData and recordnum reflect the current form conditions.
        searchdata();
        if (recordnum > 0)
        {
            // One file is used per user id, so user 42 writes output_42.xls under the page's
            // folder, and each export overwrites it.
            string savepath = Server.MapPath("output_" + userID + ".xls");
            Workbook book = new Workbook();
            Worksheet sheet = book.Worksheets[0];
            Aspose.Cells.Style styleTitle = new Aspose.Cells.Style();
            int rowNum = 0;

            styleTitle.HorizontalAlignment = TextAlignmentType.Center;
            styleTitle.Font.IsBold = true;
            sheet.Cells.SetRowHeight(0, 30);
            //set title
            for (int i = 0; i <= 8; i++)
            {
                // Row 0 holds the bold, centred headings for columns 0 to 8, each 150 pixels wide.
                sheet.Cells.SetColumnWidthPixel(i, 150);
                sheet.Cells[0, i].SetStyle(styleTitle);
            }

            sheet.Cells[0, 0].PutValue("订单号码");
            sheet.Cells[0, 1].PutValue("充值账号");
            sheet.Cells[0, 2].PutValue("所属分区");
            sheet.Cells[0, 3].PutValue("充值方式");
            sheet.Cells[0, 4].PutValue("支付号码");
            sheet.Cells[0, 5].PutValue("充值金额");
            sheet.Cells[0, 6].PutValue("实得金额");
            sheet.Cells[0, 7].PutValue("充值时间");
            sheet.Cells[0, 8].PutValue("订单状态");
            //set values
            foreach (DataRow dr in dsData.Tables["ds"].Rows)
            {
                // rowNum is advanced before each write, so the first data row lands in row 1 below
                // the headings.
                rowNum++;
                sheet.Cells[rowNum, 0].PutValue(dr["orderNo"]);
                sheet.Cells[rowNum, 1].PutValue(dr["gameUser"]);
                sheet.Cells[rowNum, 2].PutValue(dr["gameName"]);
                sheet.Cells[rowNum, 3].PutValue(dr["type"]);
                sheet.Cells[rowNum, 4].PutValue(dr["sendCode"]);
                sheet.Cells[rowNum, 5].PutValue(dr["price"]);
                sheet.Cells[rowNum, 6].PutValue(dr["userPrice"]);
                sheet.Cells[rowNum, 7].PutValue(dr["createDate"]);
                sheet.Cells[rowNum, 8].PutValue(getStatus(dr["status"].ToString()));
            }

            book.Save(savepath);
            pub.DownloadFile(savepath, "订单详细.xls", true);
        }
        else
        {
            Response.Write("<script>alert('查询数据为空，不能导出Excel表');history.go(-1);</script>");
            Response.End();
        }
    }
    #endregion

    protected void Button2_Click(object sender, EventArgs e)
    {
        savetoexcel();
    }

    protected string getStatus(string input)
    {
        // An empty input, which includes a DBNull status turned into a string, yields an empty
        // string. "1" maps to the red success label, and any other value maps to the green failure
        // label.
        if (!string.IsNullOrEmpty(input))
        {
            if (input == "1")
            {
                return "<font color=red>成功</font>";
            }
            else
            {
                return "<font color=green>失败</font>";
            }
        }
        else
        {
            return "";
        }
    }
}
