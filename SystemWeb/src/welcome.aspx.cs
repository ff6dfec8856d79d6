/*
 * Merchant home page for the signed-in user. On first load it fills public strings with today's
 * and yesterday's totals, balances and pending withdrawal figures, and puts the user's secret key
 * in a hidden field. It also binds two news lists, fills contact values, counts unread messages
 * and shows the latest successful orders in MGrid. The export button runs the same order query
 * again and writes it to an Excel file for download. The update-key button generates a new secret
 * key.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL;
using SystemBLL.Order;
using System.Data;
using SystemModel.Order;

public partial class UserApp_welcome : BasePage
{
    protected DataSet ds = null;
    public string todayrechangemoney=string .Empty;
    public string todayincomemoney = string .Empty;
    public string yestodayrechangemoney = string.Empty;
    public string yestodayincomemoney = string.Empty;
    public string accountbalance = "";
    public string accountkeyong = "";
    public string tixianzhongjine = "";
    public string chenggongweifa = "";
    public string kef1 = "";
    public string kef2 = "";
    public string kef3 = "";
    public string tousu = "";
    public string caiwu = "";
    public string jishu = "";
    /// <summary>
    /// Evaluated when the page object is created: a port other than 80 keeps it in the result
    /// (Authority, such as host:8080), otherwise only the host name is used.
    /// </summary>
    public string url = HttpContext.Current.Request.Url.Port != 80 ? HttpContext.Current.Request.Url.Authority : HttpContext.Current.Request.Url.Host;
    public int messagenum = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            todayrechangemoney = SystemBLL.Order.OrderBLL.GetTodayRechangeMoney(userID);
            todayincomemoney = SystemBLL.Order.OrderBLL.GetTodayIncomeMmoney(userID);
            yestodayrechangemoney = SystemBLL.Order.OrderBLL.GetYestodayRechangeMoney(userID);
            yestodayincomemoney = SystemBLL.Order.OrderBLL.GetYestodayIncomeMmoney(userID);
            accountbalance = SystemBLL.Order.OrderBLL.GetZhangHuYuE(userID);
            accountkeyong = SystemBLL.Order.OrderBLL.GetZhangHuKeYongYuE(userID);
            tixianzhongjine = SystemBLL.Order.OrderBLL.GetTixianZhongMoney(userID);
            chenggongweifa = SystemBLL.Order.OrderBLL.GetChengGongWeiFaOrder(userID);
            SystemModel.User.UserInfoModel userModel = SystemBLL.User.UserInfoBLL.GetModel(userID);
            // The hidden field shows the key currently stored for the user.
            userkey.Value = userModel.secretkey;

            SystemModel.Sys.NewsInfoModel newsModel = new SystemModel.Sys.NewsInfoModel();
            newsModel.typeID = 1;
            // The first news list holds type 1 limited to 3 items and the second type 4 limited to
            // 10; ds is reused, and each repeater reads the table named "ds".
            ds = SystemBLL.Sys.NewsInfoBLL.GetListNews(newsModel, 3);
            Repeater1.DataSource = ds.Tables["ds"];
            Repeater1.DataBind();

            SystemModel.Sys.NewsInfoModel newsModel2 = new SystemModel.Sys.NewsInfoModel();
            newsModel2.typeID = 4;
            ds = SystemBLL.Sys.NewsInfoBLL.GetListNews(newsModel2, 10);
            Repeater3.DataSource = ds.Tables["ds"];
            Repeater3.DataBind();

            // Six settings are read by id, 13 through 18, and the returned strings are stored as
            // is.
            kef1 = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(13);
            kef2 = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(14);
            kef3 = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(15);
            tousu = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(16);
            caiwu = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(17);
            jishu = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(18);

            messagenum = SystemBLL.Messageboard.MessageboardBLL.GetMessageListNum_NoRead(userID);
            searchdata();
        }
      }

    #region----------------导出Excel---------------  
    protected DataSet dsData;
    /// <summary>
    /// A shared field, set again on each searchdata call: current user, empty order number and
    /// status 1.
    /// </summary>
    private OrderModel orderEntity = new OrderModel();
    private void searchdata()
    {
        orderEntity.userID=this.userID ;
        string orderNo = "";
        orderEntity.orderNo = orderNo.Trim();

        string status = "1";
        // Status 1 is the value getStatus shows as success.
        orderEntity.status = int.Parse(status);

        this.dsData = SystemBLL.Order.OrderBLL.GetTop20OrderList(orderEntity);
        // On an empty result one blank row is added so the grid renders a row; its cells are then
        // merged into one cell that holds the no-data message.
        if (dsData.Tables[0].Rows.Count == 0)
        {
            dsData.Tables[0].Rows.Add(dsData.Tables[0].NewRow());
            MGrid.DataSource = dsData.Tables[0];
            MGrid.DataBind();
            int colNum = MGrid.Rows[0].Cells.Count;
            MGrid.Rows[0].Cells.Clear();
            MGrid.Rows[0].Cells.Add(new TableCell());
            MGrid.Rows[0].Cells[0].ColumnSpan = colNum;
            MGrid.Rows[0].Cells[0].Text = "当前没有符合条件的数据！";
            MGrid.RowStyle.HorizontalAlign = HorizontalAlign.Center;
        }
        else
        {
            // This branch binds the table named "ds", and savetoexcel reads that same table name.
            MGrid.DataSource = dsData.Tables["ds"];
            MGrid.DataBind();
        }
    }

    /// <summary>
    /// 导出数据到Excel
    /// </summary>
    private void savetoexcel()
    {
        searchdata();

        // After searchdata, an empty result holds only the blank row, whose orderNo is DBNull, so
        // this check tells empty from non-empty.
        if (dsData.Tables["ds"].Rows[0]["orderNo"] != DBNull.Value)
        {
            // One file per user in the page folder, written again on each export.
            string fileName = Server.MapPath("output_20_" + userID + ".xls");
            Aspose.Cells.Workbook excel = new Aspose.Cells.Workbook();
            Aspose.Cells.Worksheet sheet = excel.Worksheets[0];

            Aspose.Cells.Style style = new Aspose.Cells.Style();
            int i = 0;
            style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
            style.Font.IsBold = true;
            sheet.Cells.SetRowHeight(0, 30);

            // Row 0 is the header: columns 0 to 8 each get 150 pixels and the bold, centred style.
            for (int k = 0; k <= 8; k++)//创建表头
            {
                sheet.Cells.SetColumnWidthPixel(k, 150);
                sheet.Cells[0, k].SetStyle(style);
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

            foreach (DataRow dr in dsData.Tables["ds"].Rows)
            {
                // i is incremented before writing, so data starts at row 1, under the header.
                i++;
                sheet.Cells[i, 0].PutValue(dr["orderNo"]);
                sheet.Cells[i, 1].PutValue(dr["gameUser"]);
                sheet.Cells[i, 2].PutValue(dr["gameName"]);
                sheet.Cells[i, 3].PutValue(dr["type"]);
                sheet.Cells[i, 4].PutValue(dr["sendCode"]);
                sheet.Cells[i, 5].PutValue(dr["price"]);
                sheet.Cells[i, 6].PutValue(dr["userPrice"]);
                sheet.Cells[i, 7].PutValue(dr["createDate"]);
                // Status goes through getStatus, so the cell holds the font-tag text, not the raw
                // code.
                sheet.Cells[i, 8].PutValue(getStatus(dr["status"].ToString()));
                
            }
            excel.Save(fileName);
            SystemBLL.Order.pub.DownloadFile(fileName, "订单详细.xls", true);
        }
        else
        {
            Response.Write("<script>alert('查询数据为空，不能导出Excel表');history.go(-1);</script>");
            Response.End();
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        savetoexcel();   
    }

    /// <summary>
    /// "1" returns the red success markup, any other non-empty value returns the green failure
    /// markup, and null or empty returns "".
    /// </summary>
    protected string getStatus(string input)
    {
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
    #endregion 

    protected void lbtnUpdateKey_Click(object sender, EventArgs e)
    {
        SystemModel.User.UserInfoModel userModel = new SystemModel.User.UserInfoModel();
        userModel.id = userID; ;
        // Format "N" gives 32 hex digits with no hyphens.
        userModel.secretkey = Guid.NewGuid().ToString("N");
        SystemBLL.User.UserInfoBLL.updateUserKey(userModel);

        // The redirect reloads the page, so the hidden field then shows the new key.
        Response.Redirect("welcome.aspx");

    }
}
