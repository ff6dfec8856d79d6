/*
 * Adds, edits or deletes one server group for the signed-in user, with the mode taken from the
 * type query value. On first load, InitData stores that mode in ViewState. For edit, it fills the
 * form and HidGid from the group's row; for delete, it acts at once. On postback, referBtn_Click
 * reads the mode back from ViewState to choose between inserting and updating the group.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Game;
using SystemModel.Game;

public partial class UserApp_ModifyServerGroupPage : System.Web.UI.Page
{
    private int userID = 0;
    protected string action = "提交分组数据";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            displaytype.SelectedIndex = 0;
            displaytel.SelectedIndex = 0;
            InitData();
        }
    }
    private void CheckUser()
    {
        try
        {
            // A missing session entry makes ToString throw, so this catch handles both timeouts
            // and unreadable ids by redirecting the top frame and ending the response.
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = 'Default.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // Stored in ViewState so that referBtn_Click can read the mode on a later postback, when
        // InitData does not run.
        this.ViewState["type"] = Request.QueryString["type"].Trim();
        if (this.ViewState["type"].ToString() == "add")
        {
            action = "提交分组数据";
        }
        else if (this.ViewState["type"].ToString() == "edit")
        {
            action = "编辑分组数据";
            GroupsModel model = new GroupsModel();
            model.userID = userID;
            model.id = int.Parse(Request.QueryString["groupid"].Trim());
            DataSet ds = GroupsBLL.GetList(model);
            HidGid.Value = ds.Tables["ds"].Rows[0]["id"].ToString();
            groupname.Text = ds.Tables["ds"].Rows[0]["groupName"].ToString();
            qq.Text = ds.Tables["ds"].Rows[0]["QQ"].ToString();
            telphone.Text = ds.Tables["ds"].Rows[0]["telphone"].ToString();
            if (!string.IsNullOrEmpty(ds.Tables["ds"].Rows[0]["displaytype"].ToString()))
            {
                // The stored displaytype is one-based while list indexes start at zero, so a
                // stored 2 selects index 1.
                displaytype.SelectedIndex = int.Parse(ds.Tables["ds"].Rows[0]["displaytype"].ToString()) - 1;
            }
            else
            {
                displaytype.SelectedIndex = 0;
            }
            if (!string.IsNullOrEmpty(ds.Tables["ds"].Rows[0]["displaytel"].ToString()))
            {
                // displaytel is used directly as the index, so a stored 0 selects the first item.
                displaytel.SelectedIndex = int.Parse(ds.Tables["ds"].Rows[0]["displaytel"].ToString());
            }
            else
            {
                displaytel.SelectedIndex = 0;
            }
        }
        else if (this.ViewState["type"].ToString() == "delete")
        {
            GroupsModel model = new GroupsModel();
            model.userID = userID;
            // A group is deleted only when ExistsIsGame reports that no games belong to it;
            // otherwise the user is told to remove its games first.
            if (!GroupsBLL.ExistsIsGame(int.Parse(Request.QueryString["groupid"].Trim())))
            {
                model.id = int.Parse(Request.QueryString["groupid"].Trim());
                int row = GroupsBLL.DeleteData(model);
                if (row > 0)
                {
                    Response.Write("<script>alert('删除成功！');location.href = 'serverGroups.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('删除失败！');location.href = 'serverGroups.aspx';</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('请先删除分组内游戏！');location.href = 'serverGroups.aspx';</script>");
            }
        }
        else
        {
            Response.Write("参数错误");
            Response.End();
        }
    }

    protected void referBtn_Click(object sender, EventArgs e)
    {
        if (groupname.Text.Trim() == "")
        {
            Response.Write("<script>alert('分组名称不能为空！');</script>");
        }
        else
        {
            GroupsModel model = new GroupsModel();
            model.userID = userID;

            model.groupName = groupname.Text.Trim();
            // sort and remark get fixed values on every insert and update made from this form.
            model.sort = 0;
            model.remark = " ";
            model.QQ = qq.Text.Trim();
            model.telphone = telphone.Text.Trim();
            model.displaytype = int.Parse(displaytype.SelectedValue.Trim());
            model.displaytel = int.Parse(displaytel.SelectedValue.Trim());

            int row = 0;
            // Only the add path checks for a duplicate name with Exists; every other mode updates
            // the row whose id InitData put in HidGid.
            if (this.ViewState["type"].ToString() == "add")
            {
                //验证分组名是否重复
                if (!GroupsBLL.Exists(groupname.Text.Trim(), userID))
                {
                    row = GroupsBLL.InsertData(model);
                    if (row > 0)
                    {
                        Response.Write("<script>alert('操作成功！');location.href = 'serverGroups.aspx';</script>");
                    }
                    else
                    {
                        Response.Write("<script>alert('操作操作失败！');</script>");
                    }
                }
                else
                {
                    // The duplicate name is cleared from the box before the alert, so the user has
                    // to type a new one.
                    groupname.Text = "";
                    Response.Write("<script>alert('分组名称已存在！');</script>");
                }
            }
            else
            {
                model.id = int.Parse(HidGid.Value);
                row = GroupsBLL.UpdateData(model);
                if (row > 0)
                {
                    Response.Write("<script>alert('操作成功！');location.href = 'serverGroups.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('操作操作失败！');</script>");
                }
            }
        }
    }
}
