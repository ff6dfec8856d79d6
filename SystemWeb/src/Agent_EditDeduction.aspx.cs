/*
 * Edits or deletes the card and message deduction counts that an agent sets for one user. The user
 * ID comes from the query string on the first load and is kept in view state, so a later postback
 * from the save button still knows which user is being edited. A type=delete query deletes the
 * record before the form is filled. Saving parses both counts and then updates the existing record
 * for this agent and user, or inserts one if none exists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemModel.Order;
using SystemBLL.Order;
using System.Data;

public partial class Agent_EditDeduction : System.Web.UI.Page
{
    int agentID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            try
            {
                // Trim throws when id is missing, which lands in the outer catch and its
                // parameter-error alert.
                this.ViewState["userID"] = Request.QueryString["id"].Trim();
                try
                {
                    // A missing type throws here and is swallowed by the inner catch, so a plain
                    // edit link simply skips deletion.
                    string type = Request.QueryString["type"].Trim();
                    if (type == "delete")
                    {
                        DeleteData(int.Parse(this.ViewState["userID"].ToString()));
                    }
                }
                catch { }
                InitData();
            }
            catch { Response.Write("<script>alert('参数错误！');top.location = 'Default.aspx';</script>"); }
        }
    }

    private void CheckUser()
    { try { agentID = Convert.ToInt32(Session["agentID"].ToString()); } catch { Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>"); Response.End(); return; } }

    private void InitData()
    {
        DeductionOrderModel model = new DeductionOrderModel();
        model.agentID = agentID;
        model.userID = int.Parse(this.ViewState["userID"].ToString());
        DataSet ds = DeductionOrderBLL.GetUserDeduction(model);
        // Row 0 must exist; the user name comes from the same query that supplies both counts.
        LabUser.Text = ds.Tables["ds"].Rows[0]["userName"].ToString();
        try
        { txtCard.Text = ds.Tables["ds"].Rows[0]["cardCount"].ToString(); }
        catch { txtCard.Text = ""; }
        try
        { txtMobile.Text = ds.Tables["ds"].Rows[0]["mobileCount"].ToString(); }
        catch { txtCard.Text = ""; }
    }

    private void DeleteData(int userID)
    {
        SystemModel.Order.DeductionOrderModel model = new SystemModel.Order.DeductionOrderModel();
        model.userID = userID;
        model.agentID = agentID;
        int rt = SystemBLL.Order.DeductionOrderBLL.DeleteData(model);
        if (rt > 0)
        {
            Response.Write("<script>alert('删除成功！');location.href = 'DeductionOrder.aspx';</script>");
        }
        else
        {
            Response.Write("<script>alert('删除失败！');location.href = 'DeductionOrder.aspx';</script>");
        }
    }


    protected void BtnEdit_Click(object sender, EventArgs e)
    {
        int cardCount = 0, mobileCount = 0;
        // Blank fields count as 0. Any text that int.Parse rejects, such as "1.5", stops the save
        // with an alert before anything is written.
        if (txtCard.Text.Trim() != "")
        {
            try
            {
                cardCount = int.Parse(txtCard.Text.Trim());
            }
            catch
            {
                Response.Write("<script>alert('扣除点卡比例只能为整数！');</script>"); return;
            }
        }
        if (txtMobile.Text.Trim() != "")
        {
            try
            {
                mobileCount = int.Parse(txtMobile.Text.Trim());
            }
            catch
            {
                Response.Write("<script>alert('扣除短信比例只能为整数！');</script>"); return;
            }
        }
        DeductionOrderModel model = new DeductionOrderModel();
        model.userID = int.Parse(this.ViewState["userID"].ToString());
        model.agentID = agentID;
        model.cardCount = cardCount;
        model.mobileCount = mobileCount;
        int rt;
        // Exists picks update or insert, so saving the same user a second time updates the record
        // that the first save inserted.
        if (DeductionOrderBLL.Exists(model))
        {
            rt = DeductionOrderBLL.UpdateData(model);
        }
        else
        {
            rt = DeductionOrderBLL.InsertData(model);
        }
        Response.Write("<script>alert('设置成功！');location.href = 'DeductionOrder.aspx';</script>");

    }
}
