/*
 * Admin page for viewing and editing one user's record, identified by the id query parameter. The
 * first load reads the user through GetUser and copies each column of the first row into the form.
 * Submit reads the form back into a model with the same id and calls UpdateData, going to the user
 * list on success and back on failure. Submit re-reads id from the query string, so the postback
 * URL must still carry it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_admin_UserInfo : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        if (!IsPostBack)
        {
            SystemModel.User.UserInfoModel userInfoEntity = new SystemModel.User.UserInfoModel();

            // A missing id makes ToString throw, and a non-numeric id makes Convert.ToInt32 throw.
            userInfoEntity.id = Convert.ToInt32(Request.QueryString["id"].ToString());
            DataSet dsList = SystemBLL.User.UserInfoBLL.GetUser(userInfoEntity);

            // Only row 0 of the ds table is read, so an id with no matching user throws at
            // Rows[0].
            txtUserName.Text = dsList.Tables["ds"].Rows[0]["userName"].ToString();
            txtPass.Text = dsList.Tables["ds"].Rows[0]["password"].ToString();
            txtName.Text = dsList.Tables["ds"].Rows[0]["name"].ToString();
            txtIDCard.Text = dsList.Tables["ds"].Rows[0]["idCard"].ToString();
            // The stored value is trimmed so padded text can match an item value. A value matching
            // no item makes the assignment throw.
            dropSex.SelectedValue = dsList.Tables["ds"].Rows[0]["gender"].ToString().Trim();
            txtQQ.Text = dsList.Tables["ds"].Rows[0]["qq_msn"].ToString();
            txtEmail.Text = dsList.Tables["ds"].Rows[0]["email"].ToString();
            txtTel.Text = dsList.Tables["ds"].Rows[0]["tel"].ToString();
            txtPostCode.Text = dsList.Tables["ds"].Rows[0]["postCode"].ToString();
            txtAddress.Text = dsList.Tables["ds"].Rows[0]["address"].ToString();
            txtSiteName.Text = dsList.Tables["ds"].Rows[0]["siteName"].ToString();
            txtSiteUrl.Text = dsList.Tables["ds"].Rows[0]["siteUrl"].ToString();
            txtBankUser.Text = dsList.Tables["ds"].Rows[0]["bankUser"].ToString();
            // Like gender, the bank type is trimmed so it can match a dropdown item.
            dropBankType.SelectedValue = dsList.Tables["ds"].Rows[0]["bankType"].ToString().Trim();
            txtBankCard.Text = dsList.Tables["ds"].Rows[0]["bankCard"].ToString();
            txtBankAddress.Text = dsList.Tables["ds"].Rows[0]["bankAddress"].ToString();
            // Empty mobile and card values are shown as 0 so the int.Parse calls in the submit
            // handler find a number in an untouched box.
            txtMobile.Text = dsList.Tables["ds"].Rows[0]["mobile"].ToString()==""?"0":dsList.Tables["ds"].Rows[0]["mobile"].ToString();
            txtCard.Text = dsList.Tables["ds"].Rows[0]["card"].ToString()==""?"0":dsList.Tables["ds"].Rows[0]["card"].ToString();
        }
    }

    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        SystemModel.User.UserInfoModel userInfoEntity = new SystemModel.User.UserInfoModel();

        userInfoEntity.userName = txtUserName.Text.Trim();
        userInfoEntity.password = txtPass.Text.Trim();
        userInfoEntity.name = txtName.Text.Trim();
        userInfoEntity.idCard = txtIDCard.Text.Trim();
        userInfoEntity.gender = dropSex.SelectedItem.Value.Trim();
        userInfoEntity.qq_msn = txtQQ.Text.Trim();
        userInfoEntity.email = txtEmail.Text.Trim();
        userInfoEntity.tel = txtTel.Text.Trim();
        userInfoEntity.postCode = txtPostCode.Text.Trim();
        userInfoEntity.address = txtAddress.Text.Trim();
        userInfoEntity.siteName = txtSiteName.Text.Trim();
        userInfoEntity.siteUrl = txtSiteUrl.Text.Trim();
        userInfoEntity.bankUser = txtBankUser.Text.Trim();
        // The bank type is the only submitted value stored without Trim.
        userInfoEntity.bankType =dropBankType.SelectedItem.Value;
        userInfoEntity.bankCard = txtBankCard.Text.Trim();
        userInfoEntity.bankAddress = txtBankAddress.Text.Trim();
        // int.Parse throws on empty or non-numeric text, and on values beyond the int range, such
        // as an 11-digit number.
        userInfoEntity.Mobile = int.Parse(txtMobile.Text.Trim());
        userInfoEntity.Card = int.Parse(txtCard.Text.Trim());
        // Taken from the query string, not the form, so the record updated is the one the page was
        // opened for.
        userInfoEntity.id = Convert.ToInt32(Request.QueryString["id"].ToString());

        int result = SystemBLL.User.UserInfoBLL.UpdateData(userInfoEntity);

        if (result > 0)
        {
            ShowMessage("admin_UserList.aspx", "修改成功", 2500);
        }
        else
        {
            ShowMessage("goback", "修改失败", 2500);
        }
    }
}
