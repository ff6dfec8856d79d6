/*
 * Admin order report. The query string picks an order status, and SearchData copies the filters
 * into one shared orderEntity, loads the order list, shows an 18-row page and refreshes totals
 * computed from the same entity. The status also decides which total columns the markup hides
 * through isOK, isAgent and isSys. The first load sets today's dates, fills the pay-type list and
 * runs totals. DayMoney and OrdersCountMoney run on every request, and search and paging set
 * pageindex and rerun SearchData.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel;
using SystemBLL;
using SystemComm;

public partial class admin_admin_Order : BasePage
{
    protected HtmlForm myform;
    protected TextBox txtUserName;
    protected TextBox txtGameUser;
    protected DropDownList dropPayType;
    protected TextBox txtOrderNo;
    protected HtmlInputText txtDateBegin;
    protected HtmlInputText txtDateEnd;
    protected TextBox txtSendCode;
    protected Button btn_Search;
    protected Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
    /// <summary>
    /// pageindex starts at 1 on every request because the page object is recreated. The paging
    /// handler sets it from the event.
    /// </summary>
    private int pageindex = 1;
    /// <summary>
    /// Totals read by the markup; each is filled from orderEntity at the time its method is called.
    /// </summary>
    protected float daymoney = 0;
    protected float moneylist = 0;
    protected float orderPirce = 0;
    protected float agentPrice = 0;
    protected float dayCountOrderMoney = 0;
    protected float sysPrice = 0;
    protected float agentKcMoneyList = 0;
    protected float agentKcPrice = 0;
    protected float sysKcMoneyList = 0;
    protected float sysKcPrice = 0;
    /// <summary>
    /// These strings hold "display:none" to hide a column, or stay empty to show it.
    /// </summary>
    protected string isOK = "";
    protected string isFill = "";
    protected string isAgent = "";
    protected string isSys = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            String key, value;

            NameValueCollection coll = Request.QueryString;
            String[] keys = coll.AllKeys;
            // Every query-string value is stored as status, so with several parameters the last
            // one wins. A value other than 0, 1, 2, 3 or -1 triggers ShowMessage. With no
            // parameter, status stays unset and the parse in SearchData fails into its catch.
            for (int i = 0; i < keys.Length; i++)
            {
                key = keys[i];
                value = Request.QueryString[key].Trim();
                this.ViewState["status"] = value;
                if (value != "0" && value != "1" && value != "2" && value != "3" && value != "-1")
                {
                    ShowMessage("admin_body.aspx", "请选择正确的菜单", 2500);
                }
            }
            // InitData calls SearchData before PayTypeList binds dropPayType, so the first search
            // passes the unbound list's SelectedValue as type.
            InitData();
            MoneyList();
            PayTypeList();
            OrderMoneyList();
            AgentMoneyList();

        }
        // On a postback these run before the click or paging handler, so they query a fresh
        // orderEntity without filters.
        DayMoney();
        OrdersCountMoney();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        txtDateBegin.Value = System.DateTime.Now.ToString("yyyy-MM-dd");
        txtDateEnd.Value = System.DateTime.Now.ToString("yyyy-MM-dd");
        SearchData();
    }

    private void PayTypeList()
    {
        SystemModel.Game.PayListModel payList = new SystemModel.Game.PayListModel();
        DataSet myDsPay = SystemBLL.Game.PayListDLL.GetPayTypeInfo(payList);
        dropPayType.DataSource = myDsPay.Tables["ds"];
        dropPayType.DataTextField = "pname";
        dropPayType.DataValueField = "pname";
        dropPayType.DataBind();
        // The entry is inserted after binding so that "all", with value "0", stays first.
        dropPayType.Items.Insert(0, new ListItem("---所有支付方式-----", "0"));
    }
    protected DataSet dsData = null;
    /// <summary>
    /// A new instance is created per request, and SearchData fills it. Totals computed before
    /// SearchData in the same request use empty filters.
    /// </summary>
    private SystemModel.Order.OrderModel orderEntity = new SystemModel.Order.OrderModel();

    private void DayMoney()
    {
        daymoney = SystemBLL.Order.OrderBLL.GetOrdersMoney(orderEntity);
    }

    private void MoneyList()
    {
        moneylist = SystemBLL.Order.OrderBLL.GetOrdersMoneyList(orderEntity);
    }
    private void OrdersCountMoney()
    {
        dayCountOrderMoney = SystemBLL.Order.OrderBLL.GetOrdersCountMoney(orderEntity);
    }
    private void OrderMoneyList()
    {
        orderPirce = SystemBLL.Order.OrderBLL.GetOrdersPriceList(orderEntity);
    }
    private void AgentMoneyList()
    {
        agentPrice = SystemBLL.Order.OrderBLL.GetOrdersAgentPriceList(orderEntity);
    }
    private void AgentKCMoneyList()
    {
        agentKcMoneyList = SystemBLL.Order.OrderBLL.GetOrdersAgentKcMoneyList(orderEntity);
    }
    private void AgentKcPriceList()
    {
        agentKcPrice = SystemBLL.Order.OrderBLL.GetOrdersAgentKCPriceList(orderEntity);
    }
    private void SysKcMoneyList()
    {
        sysKcMoneyList = SystemBLL.Order.OrderBLL.GetOrdersSysKCMoneyList(orderEntity);
    }
    private void SysKcPriceList()
    {
        sysKcPrice = SystemBLL.Order.OrderBLL.GetOrdersSysKCPriceList(orderEntity);
    }
    private void SysMoneyList()
    {
        sysPrice = SystemBLL.Order.OrderBLL.GetSysPriceList(orderEntity);
    }
    /// <summary>
    /// 进入查询
    /// </summary>
    private void SearchData()
    {
        try
        {
            orderEntity.dateBegin = txtDateBegin.Value.Trim();
            orderEntity.dateEnd = txtDateEnd.Value.Trim();
            // status comes from ViewState, which is set only on the first load and survives
            // postbacks.
            orderEntity.status = int.Parse(this.ViewState["status"].ToString());
            orderEntity.userName = txtUserName.Text.Trim();
            orderEntity.gameUser = txtGameUser.Text.Trim();
            orderEntity.type = dropPayType.SelectedValue.Trim();
            orderEntity.orderNo = txtOrderNo.Text.Trim();
            orderEntity.sendCode = txtSendCode.Text.Trim();
            //查询订单详情费用
            dsData = SystemBLL.Order.OrderBLL.GetOrderList(orderEntity);
            // The whole list is loaded and Pager cuts one page of 18 rows from it. The full row
            // count drives ListPage.
            DataTable dt = Pager.GetPagedTable(dsData.Tables[0], pageindex, 18);
            ListPage.RecordCount = dsData.Tables[0].Rows.Count;
            repList.DataSource = dt;
            repList.DataBind();
            MoneyList();
            OrderMoneyList();
            AgentMoneyList();
            SysMoneyList();
            AgentKCMoneyList();
            AgentKcPriceList();
            SysKcMoneyList();
            SysKcPriceList();
            // Status 0 hides all three sets of columns. Status 1 shows the isOK set, 2 shows the
            // agent set, and 3 or -1 show the system set.
            switch (this.ViewState["status"].ToString())
            {
                case "0":
                    isOK = "display:none";
                    isAgent = "display:none";
                    isSys = "display:none";
                    break;
                case "1":
                    isAgent = "display:none";
                    isSys = "display:none";
                    break;
                case "2":
                    isOK = "display:none";
                    isSys = "display:none"; 
                    break;
                default:
                    isOK = "display:none";
                    isAgent = "display:none"; 
                    break;
            }


        }
        catch (System.Exception err)
        {

            // Any failure, including a missing status, is reported through ShowMessage with the
            // full exception text.
            ShowMessage("admin_body.aspx", err.ToString(), 2500);
        }

    }
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        // A new search starts again at the first page.
        pageindex = 1;
        SearchData();
    }
    protected void ListPage_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        pageindex = e.NewPageIndex;
        SearchData();
    }
}
