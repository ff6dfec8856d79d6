/*
 * Lets an administrator set per-product percentage values for one user, identified by the id query
 * value. Page_Load stores that id in ViewState on every request and binds repList to
 * UserInfoBLL.GetUserPrice on the first load only. SetBili walks the rows and handles each product
 * through UserPriceBLL. It updates or inserts the value, deletes it when the box is empty or 0,
 * and leaves it unchanged when the entry is not a number or exceeds the row's cost. It then
 * reloads the page with a message naming any refused products.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;

using SystemModel.User;
using SystemBLL.User;

public partial class admin_admin_UserSetPrice : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();

        // This runs before the postback check, so the id is read again on every request. A missing
        // id makes Trim throw.
        ViewState["userID"] = Request.QueryString["id"].Trim();
        if (IsPostBack) return;

        UserInfoModel uModel = new UserInfoModel();
        uModel.id = int.Parse(ViewState["userID"].ToString());
        DataSet ds = UserInfoBLL.GetUserPrice(uModel);

        repList.DataSource = ds;
        repList.DataBind();
    }

    protected void btnSetPrice_Click(object sender, EventArgs e)
    {
        SetBili();
    }

    #region 设置比例

    private void SetBili()
    {
        string strName = "";

        for (int i = 0; i < repList.Items.Count; i++)
        {
            string bili = "";

            try
            {
                bili = ((TextBox)repList.Items[i].FindControl("txtBili")).Text.Trim();
            
                // The exact text 0 is treated like an empty box, so the stored value for this
                // product is deleted.
                if (bili == "0")
                {
                    bili = "";
                }
                else if ( float.Parse(((Literal)repList.Items[i].FindControl("licost")).Text.Trim())  < float.Parse(((TextBox)repList.Items[i].FindControl("txtBili")).Text.Trim()))
                {
                    bili = "";
                    strName += " "  + ((Literal)repList.Items[i].FindControl("lipname")).Text.Trim();
                    continue; // refused: the stored ratio stays
                }

            }
            catch
            {
                if (bili != "") continue; // no number: the stored ratio stays; an empty box removes it
                bili = "";
            }
            string id = ((Literal)repList.Items[i].FindControl("liid")).Text.Trim();
         
            UserPriceModel uModel = new UserPriceModel();
            uModel.userID = int.Parse(ViewState["userID"].ToString());
            uModel.pID = int.Parse(id);
            int intv = 0;
            if (bili != "")
            {
                uModel.percentage = float.Parse(bili);
                // Exists chooses an update when a value is already stored for this user and
                // product, and an insert otherwise.
                if (UserPriceBLL.Exists(uModel))
                { intv = UserPriceBLL.UpdateData(uModel); }
                else
                {intv = UserPriceBLL.InsertData(uModel);}
       
            }
            else
            {
                // The delete is keyed by user and product ids only, and percentage is left unset.
                intv = UserPriceBLL.DeleteData(uModel);
            }
            

        }
        if (strName == "")
        {
            ShowMessage("admin_UserSetPrice.aspx?id=" + ViewState["userID"].ToString(), "设置成功", 2500);
        }
        else
        {
            // Each refused name was appended with a leading space, so two refused products read as
            // " A B" inside the message.
            ShowMessage("admin_UserSetPrice.aspx?id=" + ViewState["userID"].ToString(), "设置成功!其中：" + strName + " 设置价格比成本价格高，设置失败。", 2500);
        }


    }

    #endregion
}
