/*
 * Admin search page over YbState records. The first load sets both date boxes to today, fills the
 * payment-type dropdown and runs a search. The search button and the pager re-run the same search.
 * That search copies every filter into the shared stateEntity, fetches matches through
 * YbStateBLL.GetList and binds one 18-row page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Order;
using SystemBLL.Order;
using SystemComm;

public partial class admin_admin_YbState : BasePage
{
    protected DataSet dsData = null;
    private YbStateModel stateEntity = new YbStateModel();
    /// <summary>
    /// Starts at 1 on every request, and only the PageChanging handler changes it before searching.
    /// A search from the button therefore always shows page 1.
    /// </summary>
    int pageindex = 1;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            InitData();//数据初始化

        }
    }

    /// <summary>
    ///  支付方式列表
    /// </summary>
    private void PayTypeList()
    {
        SystemModel.Game.PayListModel payListEntity = new SystemModel.Game.PayListModel();
        DataSet dsList = SystemBLL.Game.PayListDLL.GetPayTypeInfo(payListEntity);
        dropPayType.DataSource = dsList.Tables["ds"];
        dropPayType.DataTextField = "pname";
        dropPayType.DataValueField = "pname";
        dropPayType.DataBind();
        // Inserted after DataBind so the "all payment types" entry, with value 0, stays first. The
        // real entries use pname as both text and value.
        dropPayType.Items.Insert(0, new ListItem("---所有支付方式-----", "0"));

    }
  

    /// <summary>
    /// 数据初始化
    /// </summary>
    private void InitData()
    {
        // The first search runs with both date bounds set to today's date.
        txtDateBegin.Value = DateTime.Now.ToString("yyyy-MM-dd");
        txtDateEnd.Value = DateTime.Now.ToString("yyyy-MM-dd");

        // The dropdown must be bound before SearchData, which reads its SelectedValue.
        PayTypeList();
        SearchData();
    }

   
    
    /// <summary>
    /// 查询数据
    /// </summary>
    private void SearchData()
    {

        try
        {

        stateEntity.dateBegin = txtDateBegin.Value.Trim();
        stateEntity.dateEnd = txtDateEnd.Value.Trim();
        stateEntity.userName = txtUserName.Text.Trim();
        stateEntity.gameUser = txtGameUser.Text.Trim();
        stateEntity.type = dropPayType.SelectedValue.Trim();
        stateEntity.orderNo = txtOrderNo.Text.Trim();
        stateEntity.sendCode = txtSendCode.Text.Trim();
        // A non-numeric state value throws here and falls to the catch below.
        stateEntity.state = int.Parse(dropState.SelectedValue);
        dsData = YbStateBLL.GetList(stateEntity);

        DataTable dt = new DataTable();
        // GetPagedTable is given the whole result and returns page pageindex at 18 rows per page.
        // RecordCount takes the full row count.
        dt = Pager.GetPagedTable(dsData.Tables[0], pageindex, 18);
        this.ListPage.RecordCount = dsData.Tables[0].Rows.Count;

        repList.DataSource = dt;
        repList.DataBind();

        }
        catch (Exception ex)
        {
            // Any failure while filling the filters, querying or binding is written out as the
            // exception text, and the response ends.
            Response.Write(ex.ToString());
            Response.End();
            Response.Write("<script>alert('请选择正确的菜单！');location.href = 'body.aspx';</script>");
        }
    }

/// <summary>
/// 按条件搜索
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        SearchData();
    }

    protected void ListPage_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {

        // The new index is stored before searching so SearchData pages to it. The filters are
        // re-read from the controls, which keep their posted values.
        pageindex = e.NewPageIndex;
        SearchData();
    }
}
