/*
 * Admin-account editor driven by the "type" query value. "add" unlocks the user name box. "del"
 * deletes the account with the given id during the page load itself. "up" locks the name and loads
 * the stored name and remark. On submit the two password boxes must match. Add mode then needs a
 * password and a free user name, and inserts the account with an MD5 hash. Edit mode updates the
 * name, the remark and, when one is typed, the password, then clears the admin session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel.Admin;
using SystemBLL.Admin;
using SystemComm;

namespace SystemWeb
{
    public partial class admin_admin_EditAdmin : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CheckAdmin();
            if (!IsPostBack)
            {
                // The mode is kept in ViewState so the submit postback knows whether to add or
                // update.
                ViewState["type"] = Request.QueryString["type"].Trim();

                switch (ViewState["type"].ToString())
                {
                    case "add":
                        txtUser.ReadOnly = false;
                        btn_Submit.Text = "新 增";
                        break;
                    case "del":
                        // Deletion happens on this GET request, with no confirmation form.
                        ViewState["id"] = int.Parse(Request.QueryString["id"].Trim());
                        DeleteData();
                        break;
                    case "up":
                        btn_Submit.Text = "修 改";
                        txtUser.ReadOnly = true;
                        ViewState["id"] = int.Parse(Request.QueryString["id"].Trim());
                        UpdateInitData();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void DeleteData()
        {
            // Compares the target id with the logged-in adminID inherited from BasePage, to refuse
            // deleting one's own account.
            if (adminID == int.Parse(ViewState["id"].ToString()))
            {
                ShowMessage("admin_AdminList.aspx", "不能删除自己", 2500);
            }
            AdminInfoModel model = new AdminInfoModel();
            model.id = int.Parse(ViewState["id"].ToString());
            int result = AdminInfoBLL.DeleteData(model);
            if (result > 0)
            {
                ShowMessage("admin_AdminList.aspx", "删除成功", 2500);
            }
            else
            {
                ShowMessage("admin_AdminList.aspx", "删除失败", 2500);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void UpdateInitData()
        {
            AdminInfoModel model = new AdminInfoModel();
            model.id = int.Parse(ViewState["id"].ToString());
            DataSet ds = AdminInfoBLL.GetList(model);
            // Only the first row of the "ds" table is used to prefill the form.
            txtUser.Text = ds.Tables["ds"].Rows[0]["userName"].ToString();
            txtRemark.Text = ds.Tables["ds"].Rows[0]["remark"].ToString();
        }

        protected void btn_Submit_Click(object sender, EventArgs e)
        {
            // On a mismatch both password boxes are cleared, and neither insert nor update runs.
            if (txtPass.Text.Trim() != txtConfirmPass.Text.Trim())
            {
                txtPass.Text = "";
                txtConfirmPass.Text = "";
                ShowMessage("goback", "密码与确认密码必须一致", 2500);
            }
            else
            {
                if (ViewState["type"].ToString() == "add")
                {
                    // Only add mode requires a password; in edit mode an empty box is allowed.
                    if(txtPass.Text.Trim() == "")
                    {
                        ShowMessage("goback", "密码不能为空", 2500);
                    }
                    //新增
                    if (AdminInfoBLL.Exists(txtUser.Text.Trim()))
                    {
                        //用户名已存在
                        txtUser.Text = "";
                        ShowMessage("goback", "用户名已存在", 2500);
                    }
                    else
                    {
                        //可以新增
                        AdminInfoModel model = new AdminInfoModel();
                        model.userName = txtUser.Text.Trim();
                        // The password is stored as the MD5 hash of the trimmed text.
                        model.password = Encrypt.MD5Encrypt(txtPass.Text.Trim());
                        // New accounts start with type 0, an empty last IP, a fixed placeholder
                        // last time and limit "0".
                        model.type = 0;
                        model.lastIP = "";
                        model.lastTime = Convert.ToDateTime("2000-01-01");
                        model.limit = "0";
                        model.remark = txtRemark.Text.Trim();
                        int result = AdminInfoBLL.InsertData(model);
                        if (result > 0)
                        {
                            ShowMessage("admin_AdminList.aspx", "新增成功", 2500);
                        }
                        else
                        {
                            ShowMessage("admin_AdminList.aspx", "新增失败", 2500);
                        }
                    }
                }
                else
                {
                    //修改
                    AdminInfoModel model = new AdminInfoModel();
                    model.id = int.Parse(ViewState["id"].ToString());
                    model.userName = txtUser.Text.Trim();
                    // An empty box sends an empty password string rather than the hash of an empty
                    // string.
                    model.password = txtPass.Text.Trim() == "" ? "" : Encrypt.MD5Encrypt(txtPass.Text.Trim());
                    model.remark = txtRemark.Text.Trim();
                    int result = AdminInfoBLL.UpdateAdminInfo(model);
                    if (result > 0)
                    {
                        // The admin session is cleared after any successful update, whichever
                        // account was edited, so the editor must log in again.
                        Session["adminID"] = null;
                        ShowMessage("Default.aspx", "修改成功,请重新登录", 2500);
                    }
                    else
                    {
                        ShowMessage("admin_AdminList.aspx", "修改失败", 2500);
                    }
                }
            }
        }
    }
}
