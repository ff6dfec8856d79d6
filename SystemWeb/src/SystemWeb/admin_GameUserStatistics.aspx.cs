/*
 * Admin report of user payment statistics for a registration date range. The first load sets both
 * ends to today and binds the result, and the search button rebinds with the typed range. Both
 * paths build the same model and call UserPayGameStatistics.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel.User;
using SystemBLL.User;

namespace SystemWeb
{
    /// <summary>
    /// 房间用户统计
    /// </summary>
    public partial class admin_admin_GameUserStatistics : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CheckAdmin();
            if (!IsPostBack)
            {
                // Both ends use the yyyy-MM-dd format, so the default range covers today only.
                txtDateBegin.Value = DateTime.Now.ToString("yyyy-MM-dd");
                txtDateEnd.Value = DateTime.Now.ToString("yyyy-MM-dd");

                //查找数据并绑定
                UserInfoModel model = new UserInfoModel();
                model.regDateFrom = txtDateBegin.Value.Trim();
                model.regDateTo = txtDateEnd.Value.Trim();
                DataSet ds = UserInfoBLL.UserPayGameStatistics(model);
                // The whole DataSet is bound; with no DataMember set, the Repeater reads its first
                // table.
                repList.DataSource = ds;
                repList.DataBind();
            }

        }

        protected void btn_Search_Click(object sender, EventArgs e)
        {
            //查找数据并绑定
            UserInfoModel model = new UserInfoModel();
            model.regDateFrom = txtDateBegin.Value.Trim();
            model.regDateTo = txtDateEnd.Value.Trim();
            DataSet ds = UserInfoBLL.UserPayGameStatistics(model);
            repList.DataSource = ds;
            repList.DataBind();
        }
    }
}
