/*
 * Handles a lookup request for a user name. It writes the literal text "true" when
 * UserInfoBLL.Exists finds the trimmed "username" query value, and "false" when it does not. There
 * is no other output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.User;

namespace SystemWeb
{
    /// <summary>
    /// 用户名验证
    /// </summary>
    public class CheckUser : System.Web.UI.Page
    {
        /// <summary>
        /// 页面载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否存在用户名
            if (!UserInfoBLL.Exists(Request.QueryString["username"].Trim()))
            {
                Response.Write("false");
            }
            else
            {
                Response.Write("true");
            }
        }
    }
}
