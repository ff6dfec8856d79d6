/*
 * Lists the logged-in agent's orders for a date range and user name, together with totals. A
 * query-string value can narrow the list to failed or successful orders. On the first request
 * Page_Load stores that value in ViewState["status"], sets the heading text, and calls InitData,
 * which sets both dates to today before running SearchData. SearchData fills the shared
 * orderEntity from the form and ViewState, binds the grid from OrderBLL.GetOrderList, and sets the
 * three totals from OrderBLL.GetAgentOrderInfo. MGrid_RowDataBound hides columns by status, and
 * PageButtonClick moves the grid page and searches again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;

using SystemModel.Order;
using SystemBLL.Order;

public partial class Agent_Order : System.Web.UI.Page
{
    int agentID = 0;
    /// <summary>
    /// Heading text exposed to the markup. It stays 订单查询 unless the query value is 0 or 1.
    /// </summary>
    protected string status = "订单查询";
    /// <summary>
    /// The three totals are filled by SearchData from the first row returned by GetAgentOrderInfo,
    /// and stay 0 until SearchData reaches those lines.
    /// </summary>
    protected float orderListprice = 0;
    protected float agentPirce = 0;
    protected float userPrice = 0;
    protected DataSet ds = null;

    /// <summary>
    /// A page object is created for each request, so this model starts empty every time and
    /// SearchData fills it before each query.
    /// </summary>
    OrderModel orderEntity = new OrderModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();

        if (!IsPostBack)
        {
            // Every key is read whatever its name, so with several keys the last value is the one
            // left in ViewState.
            string[] keys = Request.QueryString.AllKeys;

            foreach (string key in keys)
            {
                try
                {
                    string value = Request.QueryString[key].Trim();
                    ViewState["status"] = value;

                    // A value of 2 is refused, and the return leaves Page_Load before InitData, so
                    // no data is bound.
                    if (value == "2")
                    {
                        Response.Write("<script>alert('请选择正确的菜单！');location.href = 'body.aspx';</script>");
                        return;
                    }
                    switch (value)
                    {
                        case "0":
                            status = "失败订单";
                            break;
                        case "1":
                            status = "成功订单";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            InitData();
        }
    }

    #region 验证用户登录
    private void CheckUser()
    {
        try
        {
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }
    #endregion

    #region 初始化数据
    private void InitData()
    {
        orderEntity.agentID = agentID;
        txtDateBegin.Value = DateTime.Now.ToString("yyyy-MM-dd");
        txtDateEnd.Value = DateTime.Now.ToString("yyyy-MM-dd");
        SearchData();
    }

    #endregion

    protected void btn_Search_Click(object sender, EventArgs e)
    {
        SearchData();
    }

   
    #region 查询数据
    private void SearchData()
    {
        try
        {
            orderEntity.userName = txtUserName.Text.Trim();
            orderEntity.agentID = agentID;
            orderEntity.dateBegin = txtDateBegin.Value.Trim();
            orderEntity.dateEnd = txtDateEnd.Value.Trim();
            // This 1 is always overwritten, either by the parse below or by the 88 fallback.
            orderEntity.status = 1;
            try
            {
                // A missing ViewState entry makes ToString throw and a non-number makes Parse
                // throw. Both fall back to 88.
                orderEntity.status = int.Parse(ViewState["status"].ToString());
            }
            catch
            {
                orderEntity.status = 88;
            }

        }
        catch
        {
            Response.Write("<script>alert('请输入正确的查询条件！');location.href = 'body.aspx';</script>");
        }

        ds = OrderBLL.GetOrderList(orderEntity);
        //列表数据
        MGrid.DataSource = ds.Tables["ds"];
        MGrid.DataBind();

        DataSet orderInfo = OrderBLL.GetAgentOrderInfo(orderEntity);
        //总金额
        orderListprice = float.Parse(orderInfo.Tables["ds"].Rows[0]["price"].ToString());
        //用户金额
        userPrice = float.Parse(orderInfo.Tables["ds"].Rows[0]["userPrice"].ToString());
        //代理金额
        agentPirce = float.Parse(orderInfo.Tables["ds"].Rows[0]["agentPrice"].ToString());

    }
    #endregion

    #region 网格事件

    protected void MGrid_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Cell indexes count from 0, so status 0 hides the 9th, 10th and 12th columns and
            // status 2 hides the 10th. This also runs for header and footer rows, which keeps the
            // columns aligned.
            switch (int.Parse(ViewState["status"].ToString()))
            {
                case 0:
                    e.Row.Cells[8].Visible = false;
                    e.Row.Cells[9].Visible = false;
                    e.Row.Cells[11].Visible = false;
                    break;
                case 1:

                    break;
                case 2:
                    e.Row.Cells[9].Visible = false;
                    break;
            }
        }
        catch
        {
            // This handler runs inside DataBind, before SearchData calls GetAgentOrderInfo, so the
            // -1 set here is the status that totals query receives.
            orderEntity.status = -1;
        }
    }

    protected void PageButtonClick(object sender, EventArgs e)
    {
        string arg = ((LinkButton)sender).CommandArgument;
        
       switch (arg)
       {
           case "Next":
               // Next and Prev stay between 0 and PageCount - 1. For example, with 3 pages, Next
               // on index 2 does nothing.
               if (MGrid.PageIndex < MGrid.PageCount - 1)
                  MGrid.PageIndex++;
               break;
           case "Prev":
               if (MGrid.PageIndex > 0)
                  MGrid.PageIndex--;
               break;
           // Matches the exact argument text Fist. Any unknown argument also resets to page 0.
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

       //分页要调用的方法
       SearchData();
    }
    #endregion
}
