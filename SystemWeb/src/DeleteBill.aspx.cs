/*
 * Admin page that bulk-deletes orders. After the admin check, the first load fills the cutoff date
 * box with the date fifteen days back. On submit, an order model is built from that date and from
 * a status chosen by the type dropdown, and OrderBLL.DeleteData removes the matching orders. A
 * message then reports how many rows went and returns to the referring page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_admin_DeleteBill : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        if (!IsPostBack)
        {
            // Set only on the first load, so a date the admin edits survives postbacks. For
            // example, a page opened on the 20th of a month shows the 5th.
            txtDate.Value = DateTime.Now.AddDays(-15).ToString("yyyy-MM-dd");
        }
    }

    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        SystemModel.Order.OrderModel orderEntity = new SystemModel.Order.OrderModel();
        orderEntity.createDate=DateTime.Parse( txtDate.Value.Trim());
        // Maps the dropdown codes to stored status numbers: succ 1, wait -1, fail 0, deduct 2,
        // sysdeduct 3.
        switch (ddlType.Value) {
            case "succ":
                orderEntity.status = 1;
                break;
            case "wait":
                orderEntity.status = -1;
                break;
            case "fail":
                orderEntity.status = 0;
                break;
            case "deduct":
                orderEntity.status = 2;
                break;
            case "sysdeduct":
                orderEntity.status = 3;
                break;
        }

        // The return value is the number of orders deleted, and it is shown in the confirmation
        // text below.
        int i = SystemBLL.Order.OrderBLL.DeleteData(orderEntity);

        ShowMessage(Request.UrlReferrer.ToString(), "成功清除" + i + "条" + ddlType.DataTextField + "订单！", 2500);


    }
}
