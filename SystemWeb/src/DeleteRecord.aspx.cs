/*
 * Admin page that bulk-clears one kind of record chosen in ddlType and then reports how many
 * records the BLL says it removed. The date in txtDate is the criterion for the first two kinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using SystemBLL.Pay;
using System.Data.SqlClient;
using SystemBLL.Sys;
using SystemBLL.User;

public class admin_admin_DeleteRecord : BasePage
{
    protected HtmlForm Form1;
    protected HtmlInputText txtDate;
    protected HtmlSelect ddlType;
    protected System.Web.UI.WebControls.Button btn_Search;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            // The default cutoff is 15 days before today, in yyyy-MM-dd form, which DateTime.Parse
            // reads back on submit.
            txtDate.Value = DateTime.Now.AddDays(-15).ToString("yyyy-MM-dd");
        }
    }
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        int iResult = 0;
        // "1" clears settlements by setDate, "2" clears clearing records by payDate, and "3" calls
        // ClearPayMoney with a model whose id is 0. Any other value leaves iResult at 0. A
        // malformed date makes DateTime.Parse throw.
        switch (ddlType.Value)
        {
            case "1":
                SystemModel.Pay.SettlementModel m = new SystemModel.Pay.SettlementModel();
                m.setDate = DateTime.Parse(txtDate.Value.Trim());
                iResult = SettlementBLL.DeleteData(m);
                break;
            case "2":
                SystemModel.Sys.ClearingRecordModel cm = new SystemModel.Sys.ClearingRecordModel();
                cm.payDate = DateTime.Parse(txtDate.Value.Trim());
                iResult = ClearingRecordBLL.DeleteData(cm);
                break;
            case "3":
                SystemModel.User.UserInfoModel umodel = new SystemModel.User.UserInfoModel();
                umodel.id = 0;
                iResult = UserInfoBLL.ClearPayMoney(umodel);
                break;
            default:
                break;
        }
        // The count shown is whatever the chosen BLL call returned, or 0 for an unmatched type.
        ShowMessage("admin_DeleteRecord.aspx", "成功清除" + iResult + "条" + ddlType.DataTextField, 2500); 
    }
}
