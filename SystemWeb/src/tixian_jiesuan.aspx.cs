/*
 * Admin page that shows one pending withdrawal and confirms its payment. InitData fills the
 * display fields and stores the id, user id and amount in hidden fields. BtnPay_Click reads them
 * back and checks again that the record is still unpaid. It then marks the withdrawal as checked
 * and, only if that succeeds, updates the user's paid amount.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data;

public partial class admin_admin_tixian_jiesuan : BasePage
{
    /// <summary>
    /// These public strings stay empty when no matching withdrawal is found.
    /// </summary>
    public string gmaccount = "", bankUser = "", bankType = "", bankCard = "", pay="", money = "", actmoney="";
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    protected void InitData()
    {
        string tid = Request["tid"];
        string userid = "";
        int id = 0;
        // A missing or non-numeric tid looks up id 0.
        int.TryParse(tid, out id);
        DataSet ds = SystemBLL.Sys.ReckoningBLL.GetSingleNoPayInfo(id);
        if (ds.Tables[0].Rows.Count > 0)
        {
            gmaccount = ds.Tables[0].Rows[0]["userName"].ToString();
            bankUser = ds.Tables[0].Rows[0]["bankUser"].ToString();
            bankType = ds.Tables[0].Rows[0]["bankType"].ToString();
            bankCard = ds.Tables[0].Rows[0]["bankCard"].ToString();
            // The shown total adds pay and actmoney, so 100 and 2 give 102; either value being
            // non-numeric throws.
            decimal totalPay = decimal.Parse(ds.Tables[0].Rows[0]["pay"].ToString()) + decimal.Parse(ds.Tables[0].Rows[0]["actmoney"].ToString());
            pay = totalPay.ToString();
            money = ds.Tables[0].Rows[0]["money"].ToString();
            actmoney = ds.Tables[0].Rows[0]["actmoney"].ToString();
            userid = ds.Tables[0].Rows[0]["userid"].ToString();
            // Hidden fields carry the id, user id and amount across the postback, because the
            // public fields are not filled again then.
            HiddenField1.Value = id.ToString();
            HiddenField2.Value = userid;
            HiddenField3.Value = money;
        }
    }

    /// <summary>
    /// Returns to the list without paying.
    /// </summary>
    protected void BtnSettlement_Click(object sender, EventArgs e)
    {
        Response.Redirect("admin_tixian.aspx");
    }
    protected void BtnPay_Click(object sender, EventArgs e)
    {
        int tid = 0;
        int userid = 0;
        decimal money = 0;
        // Failed parses leave 0; a zero tid or userid blocks the payment branch.
        int.TryParse(HiddenField1.Value, out tid);
        int.TryParse(HiddenField2.Value, out userid);
        decimal.TryParse(HiddenField3.Value, out money);
        // a withdrawal already paid (ischeck 1) is not paid again
        if (tid != 0 && userid != 0 && SystemBLL.Sys.ReckoningBLL.GetSingleNoPayInfo(tid).Tables[0].Select("ischeck=0").Length > 0)
        {
           // With &&, the user's amount is updated only when marking the withdrawal returned true.
           bool marked = SystemBLL.Tixian.tixianBLL.UpdateTxCheckedData(tid);//状态更新
            bool paid = marked && SystemBLL.User.UserInfoBLL.UpdatePayMoneyFromTxian(userid, money);
            // Response.End stops the page after the script, so the alert and redirect are all that
            // is sent.
            Response.Write(paid ? "<script>alert('支付成功！');location.href='admin_tixian.aspx';</script>" : "<script>alert('支付操作失败！');location.href='admin_tixian.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script>alert('支付操作失败！');location.href='admin_tixian.aspx';</script>");
            Response.End();
        }
    }
}
