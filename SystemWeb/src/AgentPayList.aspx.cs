/*
 * Admin page that lists the agents returned by AgentInfoBLL.GetList for an agent id taken from the
 * query string, or 0 when none is given, and records settlement payments for them. Page_Load keeps
 * that id in ViewState so the postback from BtnPay_Click can redirect back to the same filtered
 * list. For each repeater row with a usable amount, BtnPay_Click reads the agent's bank details,
 * inserts a clearing record and then passes the same amount to OrderBLL.UpdateAgentPay.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SystemBLL;
using SystemModel;

public partial class admin_admin_AgentPayList : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            // Defaults to 0 so the list call and the redirect after paying both have a value when
            // the query string is empty.
            this.ViewState["agentID"] = 0;

            // Every query-string value is parsed as the agent id, whatever its key, so with
            // several keys the last one parsed wins.
            foreach (string key in Request.QueryString.AllKeys)
            {
                try
                {
                    this.ViewState["agentID"] = Convert.ToInt32(Request.QueryString[key].Trim());
                }
                catch
                {
                    Response.Write("<script>alert('参数错误！');location.href = 'admin_body.aspx';</script>");
                }
            }

            SystemModel.Agent.AgentInfoModel agentEntity = new SystemModel.Agent.AgentInfoModel();
            // The boxed int round-trips through its string form, so a 0 default stays 0.
            agentEntity.id =int.Parse( this.ViewState["agentID"].ToString ());

            DataSet ds = SystemBLL.Agent.AgentInfoBLL.GetList(agentEntity);
            this.repList.DataSource = ds;
            this.repList.DataBind();
        }
    }
    protected void BtnPay_Click(object sender, EventArgs e)
    {
        // Each row is handled on its own: a row with no amount is skipped, and the loop goes on to
        // the next row.
        for (int i = 0; i < repList.Items.Count; i++)
        {
            string payMoney = "";
            string remark = "";
            try
            {
                // A missing or differently typed control makes the cast or FindControl result
                // throw; the catch below treats that row as having no amount.
                payMoney = ((TextBox)repList.Items[i].FindControl("txtPayMoney")).Text.Trim();
                remark = ((TextBox)repList.Items[i].FindControl("txtRemark")).Text.Trim();
                decimal pay;
                if (payMoney == "0" || !decimal.TryParse(payMoney, out pay)){ // none, or no number: this row is not settled
                    payMoney = "";
                }
            }
            catch
            {
                payMoney = "";
            }

            if (payMoney != "")
            {
                try
                {

                    // The agent id comes from the row's Literal "liid", not from ViewState, so
                    // each row settles its own agent.
                    string agentID = ((Literal)repList.Items[i].FindControl("liid")).Text.Trim();

                    SystemModel.Agent.AgentInfoModel agentEntity = new SystemModel.Agent.AgentInfoModel();
                    agentEntity.id = int.Parse(agentID);
                    DataSet ds = SystemBLL.Agent.AgentInfoBLL.GetList(agentEntity);

                    SystemModel.Sys.ClearingRecordModel clearEntity = new SystemModel.Sys.ClearingRecordModel();
                    clearEntity.types = 0;
                    clearEntity.userID = int.Parse(agentID);
                    // Expects the result to hold a table named "ds" with at least one row;
                    // otherwise this throws and the rethrow below stops the loop.
                    clearEntity.bankName = ds.Tables["ds"].Rows[0]["bankUser"].ToString();
                    clearEntity.bankType = ds.Tables["ds"].Rows[0]["bankType"].ToString();
                    clearEntity.bankCard = ds.Tables["ds"].Rows[0]["bankCard"].ToString();
                    clearEntity.remark = remark;
                    clearEntity.payMoney = decimal.Parse(payMoney);

                    // The clearing record is written before the order update, with the same parsed
                    // amount for both calls.
                    int rt = SystemBLL.Sys.ClearingRecordBLL.InsertData(clearEntity);

                    SystemModel.Order.OrderModel orderEntity = new SystemModel.Order.OrderModel();
                    orderEntity.userID = int.Parse(agentID);
                    orderEntity.price = decimal.Parse(payMoney);

                    int upAgentPay = SystemBLL.Order.OrderBLL.UpdateAgentPay(orderEntity);
                }
                catch (Exception ex)
                {
                    // Rethrowing ends the whole click; rows handled earlier in the loop keep the
                    // records already written for them.
                    throw ex;
                }
            }
        }

        // A non-zero id sends the admin back to the list for that agent; otherwise to the full
        // list.
        if (this.ViewState["agentID"].ToString() != "0")
        {
            base.ShowMessage("admin_AgentPayList.aspx?agentID=" + this.ViewState["agentID"].ToString(), "结算成功", 2500);
        }
        else
        {
            base.ShowMessage("admin_AgentPayList.aspx", "结算成功", 2500);
        }
    }
}
