/*
 * Re-sends currency for an existing order. After CheckUser it reads orderNo from the request and
 * asks OrderBLL.CheckClientStatus whether the order qualifies. It then calls SensYb.SendYb with
 * CBType.Pt and writes a script alert for success, failure or a bad status.
 */
using SystemBLL.Game;
using SystemModel.Agent;
using SystemModel.Game;
using System;
using System.Web;
using System.Web.UI;


namespace SystemWeb.UserApp
{
    public class userBfyb : BasePage
    {
 

        protected void Page_Load(object sender, EventArgs e)
        {
            CheckUser();


            string strOrder = Request["orderNo"]; ;

 
            if (SystemBLL.Order.OrderBLL.CheckClientStatus(strOrder))
            {
                SensYb sensYb = new SensYb();
                if (sensYb.SendYb(strOrder, CBType.Pt))
                {
                    // Request["url"] is JavaScript-string-encoded because it lands inside a quoted
                    // script string.
                    Response.Write("<script>alert('补发成功！');localhost='" + HttpUtility.JavaScriptStringEncode(Request["url"]) + "';</script>");
                }
                else
                {
                    Response.Write("<script>alert('补发失败！');history.back();</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('订单状态异常！');history.back();</script>");
            }
        }
    }
}
