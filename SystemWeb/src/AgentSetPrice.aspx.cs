/*
 * Lets an admin set a percentage for each type row of one agent, whose id comes from the query
 * string. Page_Load checks admin rights, keeps the id in ViewState and binds the agent's price
 * rows to repList. The button walks the repeater rows and, for each row, updates, inserts or
 * deletes the stored percentage through AgentPriceBLL. A row whose entry is higher than its cost
 * is left unchanged, and its name is added to the closing message.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using SystemModel.Agent;
using SystemBLL.Agent;

public partial class admin_admin_AgentSetPrice : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        if (!IsPostBack)
        {
            // Kept in ViewState so that on postback SetBili reuses the id read on the first GET.
            ViewState["agentID"] = Request.QueryString["id"].Trim();

            AgentInfoModel model = new AgentInfoModel();
            model.id = int.Parse(ViewState["agentID"].ToString());
            DataSet ds = AgentInfoBLL.GetAgentPrice(model);
            repList.DataSource = ds;
            repList.DataBind();
        }
    }
    protected void btnSetPrice_Click(object sender, EventArgs e)
    {
        SetBili();
    }
    private void SetBili()
    {
        string alertStr = "";
        //循环设置比例
        for (int i = 0; i < repList.Items.Count; i++)
        {
            #region 设置比例 
            string bili = "";
            try
            {
                bili = ((TextBox)repList.Items[i].FindControl("txtBili")).Text.Trim();
                // A 0 entry is handled like an empty box, so the row's stored percentage is
                // deleted further down instead of being saved as zero.
                if (bili == "0")
                {
                    bili = "";
                }
                else
                {
                    // The float comparison refuses only an entry strictly above cost: with cost
                    // 0.8, an entry of 0.9 is refused and 0.8 is accepted.
                    if(float.Parse(((Literal)repList.Items[i].FindControl("licost")).Text.Trim())<float.Parse(((TextBox)repList.Items[i].FindControl("txtBili")).Text.Trim()))
                    {
                        bili = "";
                        alertStr += " " + ((Literal)repList.Items[i].FindControl("lipname")).Text.Trim();
                        continue; // refused: the stored ratio stays
                    }
                }
            }
            catch
            {
                if (bili != "") continue; // no number: the stored ratio stays; an empty box removes it
                bili = "";
            }
            string typeid = ((Literal)repList.Items[i].FindControl("liid")).Text.Trim();


            AgentTichengModel model = new AgentTichengModel();
            model.agentID = int.Parse(ViewState["agentID"].ToString());
            model.type = int.Parse(typeid);

            // Exists chooses between UpdateData and InsertData for this agent id and type id.
            if (bili != "")
            {
                model.percentage = float.Parse(bili);
                if (AgentPriceBLL.Exists(model))
                {
                    AgentPriceBLL.UpdateData(model);
                }
                else
                {
                    AgentPriceBLL.InsertData(model);
                }
            }
            else
            {
                AgentPriceBLL.DeleteData(model);
            }

            #endregion
        }
        // alertStr holds the names of refused rows, each preceded by a space, and the message
        // lists them after the success text; either way the page returns to itself with the same
        // id.
        if (alertStr == "")
        {
            ShowMessage("admin_AgentSetPrice.aspx?id=" + ViewState["agentID"].ToString(), "设置成功", 2500);
        }
        else
        {
            ShowMessage("admin_AgentSetPrice.aspx?id=" + ViewState["agentID"].ToString(), "设置成功!其中："+alertStr + " 设置价格比成本价格高，设置失败。", 2500);
        }
    }
}
