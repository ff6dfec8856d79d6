/*
 * Lets an administrator set an order's status from links carrying orderNo and status. Only
 * statuses 1, 2 and 3 are accepted. For those, YbStateBLL.DeleteData runs first, then OrderState
 * checks the order's current status, state and agent state before writing the new status. Each
 * outcome goes through ShowMessage with the referring page's URL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.User;
using SystemBLL.User;

using SystemModel;
using SystemModel.Game;
using SystemModel.Template;
using SystemBLL.Template;
using SystemBLL.Game;
using System.Net.Sockets;

namespace SystemWeb.admin
{
    public partial class admin_EditOrder : BasePage
    {
        int status = 0;
        int adminID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            CheckAdmin();
            if (!IsPostBack)
            {
                // Trim throws when either parameter is missing, and int.Parse throws on a
                // non-numeric status.
                string stateBillNo = Request.QueryString["orderNo"].Trim();
                status = int.Parse(Request.QueryString["status"].Trim());
                if (status == 1 || status == 2 || status == 3)
                {
                    SystemModel.Order.YbStateModel stateModel = new SystemModel.Order.YbStateModel();
                    stateModel.state = -1;
                    stateModel.createDate = System.DateTime.Now.AddDays(7);
                    stateModel.orderNo = stateBillNo;
                    SystemBLL.Order.YbStateBLL.DeleteData(stateModel);
                    OrderState(stateBillNo);
                }
                else
                {
                    ShowMessage(Request.UrlReferrer.ToString(), "参数错误", 2500);
                }
            }
        }

        private void CheckUser()
        {
            try { adminID = Convert.ToInt32(Session["adminID"].ToString()); }
            catch { Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>"); Response.End(); return; }
        }

        private void OrderState(string billNo)
        {
            // Three separate lookups by bill number give the order's status, its state and its
            // agent state, which the checks below compare.
            int orderStatus = SystemBLL.Order.OrderBLL.GetOrderStatus(billNo);
            int orderState = SystemBLL.Order.OrderBLL.GetOrderState(billNo);
            int agentState = SystemBLL.Order.OrderBLL.GetOrderAgentState(billNo);

            if (orderStatus == 0)
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
            }
            // Status 2 may only be set on an order whose current status is 3.
            if (status == 2 && orderStatus != 3)
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
            }

            if (status == 0)
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
            }

            // Status 1 requires the order's state to be 0.
            if (status == 1)
            {
                if (orderState != 0)
                {
                    ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
                }
            }

            // An order with state 1 or agent state 1 is refused whatever status is requested.
            if (orderStatus == 0 || orderState == 1 || agentState == 1)
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
            }

            SystemModel.Order.OrderModel updateOrderModel = new SystemModel.Order.OrderModel();
            updateOrderModel.status = status;
            updateOrderModel.orderNo = billNo;
            int result = SystemBLL.Order.OrderBLL.UpdateOrderState(updateOrderModel);
            if (result > 0)
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作成功", 2500);
            }
            else
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
            }
        }
    }
}
