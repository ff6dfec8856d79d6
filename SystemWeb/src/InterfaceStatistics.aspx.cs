/*
 * Admin report of interface statistics for a date range. The first load fills the range from the
 * first day of the current month to today and binds the result. The search button sends whatever
 * text the two date boxes hold to the same InterfaceStatistics query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL.Order;

public partial class admin_admin_InterfaceStatistics : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            // AddDays(1 - Day) moves back to the 1st: on the 17th it adds -16.
            this.txtDateBegin.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).ToString("yyyy-MM-dd");
            this.txtDateEnd.Value = DateTime.Now.ToString("yyyy-MM-dd");
            SystemModel.User.UserInfoModel userEntity = new SystemModel.User.UserInfoModel();
            userEntity.regDateFrom = this.txtDateBegin.Value.Trim();
            userEntity.regDateTo = this.txtDateEnd.Value.Trim();

            DataSet ds = SystemBLL.User.UserInfoBLL.InterfaceStatistics(userEntity);
            repList.DataSource = ds;
            repList.DataBind();
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        SystemModel.User.UserInfoModel userEntity = new SystemModel.User.UserInfoModel();
        // Dates are passed as trimmed text with no parsing here; the query call receives them as
        // typed.
        userEntity.regDateFrom = this.txtDateBegin.Value.Trim();
        userEntity.regDateTo = this.txtDateEnd.Value.Trim();

        DataSet ds = SystemBLL.User.UserInfoBLL.InterfaceStatistics(userEntity);
        repList.DataSource = ds;
        repList.DataBind();
    }
}
