/*
 * Admin page that either fills an edit form with one agent's details or deletes that agent,
 * depending on the "type" query value, and saves edited details on submit. On first load it stores
 * the query's agentID in ViewState. Both DeleteData and the submit handler read the ID back from
 * ViewState. So on a postback the ID comes from the value saved earlier, not from the current
 * query string. Each outcome is reported through ShowMessage with a page to go to next.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Agent;
using SystemBLL.Agent;
using SystemComm;
/// <summary>
/// 代理个人信息
/// </summary>
public partial class admin_admin_AgentInfo : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // Runs before any query-string read or data access.
        CheckAdmin();
        if (!IsPostBack)
        {
            //获取并保存需要更改数据的代理ID
            this.ViewState["agentID"] = Request.QueryString["agentID"].Trim();

            // Any "type" other than "up" or "del" leaves the form empty.
            if (Request.QueryString["type"].Trim() == "up")
            {
                //赋值
                AgentInfoModel model = new AgentInfoModel();
                model.id = int.Parse(this.ViewState["agentID"].ToString());
                DataSet ds = AgentInfoBLL.GetList(model);

                // Only row 0 of the table named "ds" is read; later rows are ignored.
                this.txtUserName.Text = ds.Tables["ds"].Rows[0]["agentName"].ToString();

                this.txtName.Text = ds.Tables["ds"].Rows[0]["name"].ToString();
                this.txtIDCard.Text = ds.Tables["ds"].Rows[0]["idCard"].ToString();
                this.txtQQ.Text = ds.Tables["ds"].Rows[0]["qq"].ToString();
                this.txtEmail.Text = ds.Tables["ds"].Rows[0]["email"].ToString();
                this.txtTel.Text = ds.Tables["ds"].Rows[0]["tel"].ToString();
                this.txtPostCode.Text = ds.Tables["ds"].Rows[0]["postCode"].ToString();
                this.txtAddress.Text = ds.Tables["ds"].Rows[0]["address"].ToString();
                this.txtBankUser.Text = ds.Tables["ds"].Rows[0]["bankUser"].ToString();
                // The stored value is trimmed so it can match a dropdown item value exactly.
                this.dropBankType.SelectedValue = ds.Tables["ds"].Rows[0]["bankType"].ToString().Trim();
                this.txtBankCard.Text = ds.Tables["ds"].Rows[0]["bankCard"].ToString();
                this.txtBankAddress.Text = ds.Tables["ds"].Rows[0]["bankAddress"].ToString();
            }
            else if (Request.QueryString["type"].Trim() == "del")
            {
                DeleteData();
            }

        }
    }

    #region 删除代理
    private void DeleteData()
    {
        AgentInfoModel model = new AgentInfoModel();
        // The ID was saved to ViewState by Page_Load earlier in this same request.
        model.id = int.Parse(this.ViewState["agentID"].ToString());
        int result = AgentInfoBLL.DeleteData(model);
        // Any positive count is success; zero or a negative value is reported as failure.
        if (result > 0)
        {
            ShowMessage("admin_AgentList.aspx", "删除成功", 2500);
        }
        else
        {
            ShowMessage("admin_AgentList.aspx", "删除失败", 2500);
        }
    }
    #endregion

    #region 保存
    /// <summary>
    /// 保存数据
    /// </summary> 
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        AgentInfoModel model = new AgentInfoModel();
        model.Name = txtName.Text.Trim();
        // The password is hashed and set only when the box is non-empty; otherwise it keeps the
        // model's default. The check uses the untrimmed text, so a box holding only spaces passes
        // and an empty string is hashed.
        if (this.txtPass.Text.Length > 0)
        {
            model.password = Encrypt.MD5Encrypt(txtPass.Text.Trim());
        }
        model.idCard = txtIDCard.Text.Trim();
        model.qq = txtQQ.Text.Trim();
        model.email = txtEmail.Text.Trim();
        model.tel = txtTel.Text.Trim();
        model.postCode = txtPostCode.Text.Trim();
        model.address = txtAddress.Text.Trim();
        model.bankUser = txtBankUser.Text.Trim();
        model.bankType = dropBankType.SelectedItem.Value;
        model.bankCard = txtBankCard.Text.Trim();
        model.bankAddress = txtBankAddress.Text.Trim();
        // The ID comes from ViewState, so it is still known on this postback.
        model.id = int.Parse(this.ViewState["agentID"].ToString());
        int result = AgentInfoBLL.UpdateData(model);
        if (result > 0)
        {
            // On success the page reopens in "up" mode for the same agent, showing the values now
            // stored.
            ShowMessage("admin_AgentInfo.aspx?type=up&agentID=" + this.ViewState["agentID"].ToString(), "修改成功", 2500);
        }
        else
        {
            ShowMessage("goback", "修改失败", 2500);
        }

    }
    #endregion
}
