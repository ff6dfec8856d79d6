/*
 * Answers in plain text whether the order named by the orderNo query value is paid, writing "true"
 * only when its stored status is 1. Any exception, such as an absent orderNo or a failed lookup,
 * is swallowed and reported as "false". A caller therefore cannot tell an unpaid order from a bad
 * request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Sys;
using SystemBLL.Order;
using SystemModel.Order;

public partial class Pay_DisposeEvent : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                OrderModel model = new OrderModel();
                model.orderNo = Request.QueryString["orderNo"].Trim();
                int status = OrderBLL.GetModel(model.orderNo).status;
                if (status == 1)
                {
                    Response.Write("true");
                }
                else
                {
                    Response.Write("false");
                }
            }
            catch
            {
                Response.Write("false");
            }
            
        }
    }
}
