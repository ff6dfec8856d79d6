/*
 * Lets an administrator delete stored records by order date and state. On first load the page
 * pre-fills a date, and the submit handler packs the chosen date and state into a YbStateModel and
 * passes it to YbStateBLL.DeleteData.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Order;
using SystemBLL.Order;

public partial class admin_admin_DeleteState : BasePage
{
    #region 页面装载
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();//检查管理员权限

        if (!IsPostBack)
        {
            // The default is 15 days before the server's current date, in year-month-day form. It
            // is set only on the first request, so a date the administrator has typed is not
            // overwritten on postback.
            txtDate.Value = DateTime.Now.AddDays(-15).ToString("yyyy-MM-dd");
        }

    }
    #endregion

    #region 提交按钮单击
    /// <summary>
    /// 提交按钮单击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        YbStateModel mModel = new YbStateModel();
        // DateTime.Parse throws if the field is empty or not a valid date, so DeleteData is never
        // reached with an unparsable date.
        mModel.orderDate = DateTime.Parse(txtDate.Value);
        mModel.state = int.Parse( dropState.SelectedValue );

        int iResult = YbStateBLL.DeleteData(mModel);
        if (iResult > 0)
        {
            ShowMessage("admin_DeleteState.aspx","清理成功",2500);
        }
        else
        {
            ShowMessage("admin_DeleteState.aspx", "清理成功", 2500);
        }
    }
    #endregion

}
