/*
 * Lets a logged-in agent set per-product ratios for one of its own users. The agent id comes from
 * the session and the user id from the query string; the user id is kept in ViewState. Ownership
 * is checked through ExistsAgentUser both on load and on save. The grid is bound from
 * GetAgentUserSetPrice. Saving walks every grid row and inserts, updates or deletes one UserPrice
 * record per product, then reports the rows it refused.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.User;
using SystemModel.User;
using SystemBLL.Sys;

namespace SystemWeb
{
    /// <summary>
    /// 设置代理用户的价格
    /// </summary>
    public partial class admin_UserSetPrice : System.Web.UI.Page
    {
        /// <summary>
        /// Filled by CheckUser on every request, postbacks included, before any other step reads
        /// it.
        /// </summary>
        private int agentID = 0;
        /// <summary>
        /// 页面载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback check, so a button click without a valid agent session also
            // ends at the login prompt.
            CheckUser();
            if (!IsPostBack)
            {
                //获取用户ID
                ViewState["userID"] = Request.QueryString["id"].Trim();

                //判断是否为本代理ID
                UserInfoModel model = new UserInfoModel();
                // ViewState carries this id across postbacks, so the save handler does not read
                // the query string again.
                model.id = Convert.ToInt32(ViewState["userID"].ToString());
                model.parentId = agentID;
                if (!UserInfoBLL.ExistsAgentUser(model))
                {
                    Response.Write("<script>alert('无此用户设置权限！');location.href = 'GmList.aspx';</script>");
                    Response.End();
                }
                InitData();
            }
        }

        /// <summary>
        /// 校验用户
        /// </summary>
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

        /// <summary>
        /// 页面数据初次初始化
        /// </summary>
        private void InitData()
        {
            try
            {
                //获取用户价格
                UserInfoModel model = new UserInfoModel();
                model.id = int.Parse(ViewState["userID"].ToString());
                model.parentId = agentID;
                DataSet ds = UserInfoBLL.GetAgentUserSetPrice(model);
                MGrid.DataSource = ds.Tables["ds"];
                MGrid.DataBind();
            }
            catch
            {
                // On failure the alert is written but the response is not ended.
                Response.Write("<script>alert('参数错误！');location.href = 'UserList.aspx';</script>");
            }
        }
        protected void btnSetPrice_Click(object sender, EventArgs e)
        {
            //判断是否为本代理ID
            UserInfoModel model = new UserInfoModel();
            model.id = Convert.ToInt32(ViewState["userID"].ToString());
            model.parentId = agentID;
            // Ownership is checked again on save because the user id comes back from ViewState.
            if (!UserInfoBLL.ExistsAgentUser(model))
            {
                Response.Write("<script>alert('无此用户设置权限！');location.href = 'GmList.aspx';</script>");
                Response.End();
            }
            SetBili();
        }
        //设置比例
        private void SetBili()
        {
            string refusedNames = "";

            // Each row holds the product id in cell 0, the name in cell 1, the limit compared
            // against in cell 2, and the txtBili text box in cell 3.
            for (int i = 0; i < MGrid.Rows.Count; i++)
            {
                string bili = "";
                try
                {
                    bili = ((TextBox)MGrid.Rows[i].Cells[3].FindControl("txtBili")).Text.Trim();
                    // An entry of "0" is treated like an empty box and removes the stored ratio.
                    if (bili == "0")
                    {
                        bili = "";
                    }
                    else
                    {
                        // An entry above cell 2 is refused. For example, with cell 2 at 0.9, an
                        // entry of 0.95 is refused and its name is added to the list, while 0.9
                        // itself is accepted.
                        if (float.Parse(MGrid.Rows[i].Cells[2].Text.Trim()) < float.Parse(((TextBox)MGrid.Rows[i].Cells[3].FindControl("txtBili")).Text.Trim()))
                        {
                            bili = "";
                            refusedNames =  refusedNames+ " " + MGrid.Rows[i].Cells[1].Text.Trim();
                            continue; // refused: the stored ratio stays
                        }
                    }
                }
                catch
                {
                    if (bili != "") continue; // no number: the stored ratio stays; an empty box removes it
                    bili = "";
                }

                string pID = MGrid.Rows[i].Cells[0].Text.Trim();
                UserPriceModel priceModel = new UserPriceModel();
                priceModel.userID = int.Parse(ViewState["userID"].ToString());
                priceModel.pID = int.Parse(pID);
                int result;
                // A non-empty ratio is updated when a record exists and inserted when it does not.
                // An empty ratio deletes the record for this user and product.
                if (bili != "")
                {
                    priceModel.percentage = float.Parse(bili);
                    if (UserPriceBLL.Exists(priceModel))
                    {
                        result = UserPriceBLL.UpdateData(priceModel);
                    }
                    else
                    {
                        result = UserPriceBLL.InsertData(priceModel);
                    }
                }
                else
                {
                    result = UserPriceBLL.DeleteData(priceModel);
                }
            }

            // The alert always reports success. Refused product names are listed when there are
            // any, and the page then reloads for the same user.
            if(refusedNames == "")
            {
                Response.Write("<script>alert('设置成功！');location.href = 'UserSetPrice.aspx?id=" + ViewState["userID"].ToString() + "';</script>");
            }
            else
            {
                Response.Write("<script>alert('设置成功！其中："+refusedNames+" 设置价格比成本价格高，设置失败。');location.href = 'UserSetPrice.aspx?id=" + ViewState["userID"].ToString() + "';</script>");
            
            }
        }
    }
}
