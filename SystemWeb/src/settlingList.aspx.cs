/*
 * Shows the current user's withdrawal list, filtered by a date range and a type and paged with
 * AspNetPager. The first load binds page 1. A page change rebinds with the new index, and the
 * search button starts again at page 1. The full result is sliced in memory on each bind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL;
using SystemModel;
using SystemComm;
using Wuqi.Webdiyer;

public partial class UserApp_settlingList : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            InitData();
            // The readonly attribute stops typing into the date boxes in the browser.
            startdate.Attributes.Add("readonly", "true");
            enddate.Attributes.Add("readonly", "true");
        }
    }

    /// <summary>
    /// 初始化内容
    /// </summary>
    protected void InitData()
    {
        TxListBind(1);
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="pageindex"></param>
    private void TxListBind(int pageindex)
    {
        string dtstart = startdate.Text;
        string dtend = enddate.Text;
        string queryType = type.SelectedValue;
        //验证
        if (string.IsNullOrEmpty(dtend))
        {
            // An empty end date becomes the current time; an empty start date is passed on as
            // empty.
            dtend = DateTime.Now.ToString();
        }
        if (string.IsNullOrEmpty(queryType))
        {
            // An empty type selection is sent as 0.
            queryType = "0";
        }
        //绑定
        DataSet ds = SystemBLL.Tixian.tixianBLL.GetSearchDataList(userID, dtstart, dtend, int.Parse(queryType));
        // The page size comes from the pager control, and RecordCount uses the total row count so
        // the page links cover every row.
        DataTable dti = Pager.GetPagedTable(ds.Tables[0], pageindex, this.ListPage.PageSize); 
        this.ListPage.RecordCount = ds.Tables[0].Rows.Count;
        this.Repeater1.DataSource = dti;
        this.Repeater1.DataBind();
    }

    protected void ListPage_PageChanging(object src, PageChangingEventArgs e)
    {
        // The filters are read again from the controls, so a page change keeps the current search.
        TxListBind(e.NewPageIndex);
    }
    protected void referButton_Click(object sender, EventArgs e)
    {
        // A new search always returns to the first page.
        TxListBind(1);
    }
}
