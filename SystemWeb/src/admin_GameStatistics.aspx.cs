/*
 * Admin report of game payment statistics for a date range. The first load uses today for both
 * ends. The search button sends the typed dates to the same GamePayStatistics call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemComm;
using SystemModel;
using SystemBLL;

public partial class admin_admin_GameStatistics : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            // Both ends default to today, so the first view covers a single day.
            this.txtDateBegin.Value = DateTime.Now.ToString("yyyy-MM-dd");
            this.txtDateEnd.Value = DateTime.Now.ToString("yyyy-MM-dd");
            SystemModel.Game.GameInfoModel gameEntity = new SystemModel.Game.GameInfoModel();
            gameEntity.regDateFrom = this.txtDateBegin.Value.Trim();
            gameEntity.regDateTo = this.txtDateEnd.Value.Trim();

          // Same query as btn_Search_Click; only the source of the dates differs.
          DataSet ds=  SystemBLL.Game.GameInfoDLL.GamePayStatistics(gameEntity);
          this.repList.DataSource = ds;
          this.repList.DataBind();
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        SystemModel.Game.GameInfoModel gameEntity = new SystemModel.Game.GameInfoModel();
        // The trimmed text of the date boxes is passed on unvalidated.
        gameEntity.regDateFrom = this.txtDateBegin.Value.Trim();
        gameEntity.regDateTo = this.txtDateEnd.Value.Trim();

        DataSet ds = SystemBLL.Game.GameInfoDLL.GamePayStatistics(gameEntity);
        this.repList.DataSource = ds;
        this.repList.DataBind();
    }
}
