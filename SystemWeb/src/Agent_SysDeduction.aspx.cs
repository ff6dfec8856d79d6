/*
 * Lets the logged-in agent view and save two integer deduction ratios, one for cards and one for
 * SMS. CheckUser takes the agent ID from session or ends the response. On first load InitData
 * fills both text boxes from the stored record. The edit button parses the boxes and either
 * updates the existing record or adds a new one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Order;
using SystemBLL.Order;

public partial class Agent_SysDeduction : System.Web.UI.Page
{
    private int agentID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        if (!IsPostBack)
        {
            InitData();
        }
    }

    private void CheckUser()
    {
        try
        {
            agentID = Convert.ToInt32(Session["agentID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('请先登录！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }
    
    private void InitData()
    {
        DeductionOrderModel model = new DeductionOrderModel();
        model.agentID = agentID;
        DataSet ds = DeductionOrderBLL.GetSysDeduction(model);

        // With no stored row, both boxes show 0.
        if (ds.Tables["ds"].Rows.Count > 0)
        {
            try
            {
                // If reading the column throws, for example because it is absent, the box falls
                // back to 0.
                txtCard.Text = ds.Tables["ds"].Rows[0]["cardCount"].ToString();
            }
            catch
            {
                txtCard.Text = "0";
            }
            try
            {
                txtMobile.Text = ds.Tables["ds"].Rows[0]["mobileCount"].ToString();
            }
            catch
            {
                txtMobile.Text = "0";
            }
        }
        else
        {
            txtCard.Text = "0";
            txtMobile.Text = "0";
        }

    }

    protected void BtnEdit_Click(object sender, EventArgs e)
    {
        int cardInt = 0;
        int mobileInt = 0;
        
        // A blank box is saved as 0 instead of failing.
        if (txtCard.Text.Trim() != "")
        {
            try
            {
                // Text that is not an integer, or lies outside the int range, throws here; the
                // alert is shown and nothing is saved.
                cardInt = int.Parse(txtCard.Text.Trim());
            }
            catch
            {
                Response.Write("<script>alert('扣除点卡比例只能为整数！');</script>");
                return;
            }
        }


        if (txtMobile.Text.Trim() != "")
        {
            try
            {
                mobileInt = int.Parse(txtMobile.Text.Trim());
            }
            catch
            {
                Response.Write("<script>alert('扣除短信比例只能为整数！');</script>");
                return;
            }
        }

        DeductionOrderModel model = new DeductionOrderModel();
        model.agentID = agentID;
        model.cardCount = cardInt;
        model.mobileCount = mobileInt;

        int result = 0;
        // Whether a record exists for this agent decides between updating it and adding a new one.
        if (DeductionOrderBLL.ExistsSysDeduction(model))
        {
            result = DeductionOrderBLL.UpdateSysDeduction(model);
        }
        else
        {
            result = DeductionOrderBLL.AddSysDeduction(model);
        }
        // The success alert is written whatever result holds, and then the page reloads itself.
        Response.Write("<script>alert('设置成功！');location.href = 'SysDeduction.aspx';</script>");
    }
}
