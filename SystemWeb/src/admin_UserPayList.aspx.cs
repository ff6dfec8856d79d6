/*
 * Lets an administrator record payments to merchants with unpaid amounts. On the first request the
 * query-string value becomes ViewState["userID"], or 0 when absent, and repList is bound to
 * UserInfoBLL.GetNotPayUser for it. BtnPay_Click walks the repeater rows. For each row whose
 * amount is a number and not the exact text 0, it reads the user's bank details, inserts a
 * clearing record with ClearingRecordBLL.InsertData, and passes the amount to OrderBLL.UpdatePay,
 * all under one static lock. It then shows a success message and returns to the list with the same
 * userID filter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;

using SystemModel.User;
using SystemBLL.User;

using SystemModel.Sys;
using SystemBLL.Sys;

using SystemModel.Order;
using SystemBLL.Order;

public partial class admin_admin_UserPayList : BasePage
{
    /// <summary>
    /// Being static, this lock is shared by every request in the application domain, so the
    /// settlement steps of concurrent postbacks run one at a time.
    /// </summary>
    private static object thisLock = new object();

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        if (!IsPostBack)
        {
            // The default 0 is what GetNotPayUser receives when there is no query string. It also
            // makes the return address after paying omit userID.
            ViewState["userID"] = 0;
            string[] keys = Request.QueryString.AllKeys;

            // Each key's value is converted whatever its name, and the last one that parses wins.
            // A failed conversion writes an alert, but the list is still bound.
            foreach (string key in keys)
            {
                try
                {
                    ViewState["userID"] = Convert.ToInt32(Request.QueryString[key].Trim());
                }
                catch
                {
                    Response.Write("<script>alert('参数错误！');location.href = 'admin_body.aspx';</script>");
                }
            }

            UserInfoModel uModel = new UserInfoModel();
            uModel.id = int.Parse(ViewState["userID"].ToString());
            DataSet userListInfo = UserInfoBLL.GetNotPayUser(uModel);

            repList.DataSource = userListInfo;
            repList.DataBind();



        }
    }

   
    protected void BtnPay_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < repList.Items.Count; i++)
        {
            string money = "";
            string remark = "";

            try
            {
               money = ((TextBox)repList.Items[i].FindControl("txtPayMoney")).Text.Trim();
               remark = ((TextBox)repList.Items[i].FindControl("txtRemark")).Text.Trim();
                decimal pay;
                // For example, 0 or abc skips the row, while 0.00 parses and is not the text 0, so
                // that row is still settled.
                if (money == "0" || !decimal.TryParse(money, out pay)) // none, or no number: this row is not settled
                {
                    money = "";
                }

            }
            catch
            { 
                money = "";
            }
            if (money != "")
            {
                try
                {
                    // The lock is held across the lookup, the insert and the order update for one
                    // row, so two settlements in this application do not interleave them.
                    lock (thisLock)
                    {
                        //要結算的userid
                        string userID = ((Literal)repList.Items[i].FindControl("liUserID")).Text.Trim();
                        UserInfoModel uModel = new UserInfoModel();
                        uModel.id = int.Parse(userID);
                        DataSet userListInfo = UserInfoBLL.GetUser(uModel);
                        ClearingRecordModel clearingModel = new ClearingRecordModel();
                        clearingModel.types = 1;   //0：用戶 1：商戶 2:代理商
                        clearingModel.userID = int.Parse(userID);
                        // Bank details are copied from the user's first stored row at payment
                        // time, not from the form.
                        clearingModel.bankName = userListInfo.Tables["ds"].Rows[0]["bankUser"].ToString();
                        clearingModel.bankType = userListInfo.Tables["ds"].Rows[0]["bankType"].ToString();
                        clearingModel.bankCard = userListInfo.Tables["ds"].Rows[0]["bankCard"].ToString();
                        clearingModel.remark = remark;
                        clearingModel.payMoney = decimal.Parse(money);
                        int intValue = ClearingRecordBLL.InsertData(clearingModel);

                        OrderModel clearingOrder = new OrderModel();
                        clearingOrder.userID = int.Parse(userID);
                        clearingOrder.price = decimal.Parse(money);
                        int intOrderUpdate = OrderBLL.UpdatePay(clearingOrder);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
          
        }

        // Keeps the userID filter in the return address when one was given.
        if (ViewState["userID"].ToString() != "0")
        {
            ShowMessage("admin_UserPayList.aspx?userID=" + ViewState["userID"].ToString(), "结算成功", 2500);
        }
        else
        {
            ShowMessage("admin_UserPayList.aspx", "结算成功", 2500);
        }
    }
}
