/*
 * Shows the outcome of a recharge submission from four session strings: order numbers, sub-states,
 * error messages and card numbers. Each string ends in one separator character, which is dropped.
 * When several orders are present they are split on '|' and handled by position. An order whose
 * sub-state is "1" gets its text from the current status in OrderBLL; any other order shows its
 * stored error message. siteName and siteUrl are loaded for the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.Order;
using SystemModel.Order;
using SystemBLL.Sys;

namespace SystemWeb
{
    /// <summary>
    /// 游戏中心订单处理
    /// </summary>
    public partial class temp_Result : System.Web.UI.Page
    {
        /// <summary>
        /// 消息
        /// </summary>
        protected string sysMsg = "";
        /// <summary>
        /// 订单号
        /// </summary>
        protected string orderNo = "";
        /// <summary>
        /// 网站名称
        /// </summary>
        protected string siteName = "";
        /// <summary>
        /// 网站地址
        /// </summary>
        protected string siteUrl = "";
        protected string dates = "10";

        protected string statestr = "";

        /// <summary>
        /// Session strings without their last character, public so the markup can read them.
        /// </summary>
        public string orderNoAry = "";
        public string orderNoAry2 = "";
        public string orderNoAry3 = "";
        public string orderNoAry4 = "";

        /// <summary>
        /// 页面载入事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //订单的状态字
            //未知状态:0
            //成功:1
            //正在充值:2

            if (!IsPostBack)
            {
                InitData();
                GetSiteName();
                GetSiteUrl();

            }
        }

        /// <summary>
        /// 获取网站名称
        /// </summary>
        private void GetSiteName()
        {
            siteName = SysBLL.getSiteName();
        }
        /// <summary>
        /// 获取网站域名
        /// </summary>
        private void GetSiteUrl()
        {
            siteUrl = SysBLL.getSiteURL();
        }

        /// <summary>
        /// 页面数据初始化,绑定数据
        /// </summary>
        private void InitData()
        {


            try
            {
           
                // A missing session value is null, and an empty one gives a length of -1. Either
                // way Substring throws, and the catch shows the no-information message.
                string ordernoresult = (string)Session["OrderNoResult"];
                string suborderstate = (string)Session["suborderstate"];
                string errmessage = (string)Session["errmessage"];
                string sendcardnumberstr = (string)Session["sendcardnumberstr"];

                // For example, "A1|A2|" becomes "A1|A2".
                orderNoAry = ordernoresult.Substring(0, ordernoresult.Length - 1);
                orderNoAry2 = suborderstate.Substring(0, suborderstate.Length - 1);
                orderNoAry3 = errmessage.Substring(0, errmessage.Length - 1);
                orderNoAry4 = sendcardnumberstr.Substring(0, sendcardnumberstr.Length - 1);

                //获取所有状态字
                if (orderNoAry.IndexOf('|') > 0)
                {
                    string[] orderNos = orderNoAry.Split('|');
                    string[] subStates = orderNoAry2.Split('|');
                    string[] errMessages = orderNoAry3.Split('|');

                    // The three arrays are read by the same index. If the sub-state or error list
                    // is shorter than the order list, the whole message becomes the no-information
                    // text.
                    for (int i = 0; i < orderNos.Length; i++)
                    {
                        if (subStates[i] == "1")
                        {
                            // With orders "A|B", sub-states "1|0", errors "x|bad" and A at status
                            // 1, the result is "成功！|bad".
                            int orderStatus = OrderBLL.GetOrderStatus(orderNos[i]);
                            if (orderStatus == 1)
                            {
                                sysMsg += "成功！|";

                            }
                            else if (orderStatus == 2)
                            {
                                sysMsg += "<img alt='充值中' src='imagescz/loding.gif' /> 处理中|";

                            }
                            else
                            {
                                sysMsg += "失败|";
                            }
                        }
                        else
                        {
                            //直接记录错误正确
                            sysMsg += errMessages[i] + "|";
                        }
                    }
                    // Drops the '|' left after the last entry.
                    sysMsg = sysMsg.Substring(0, sysMsg.Length - 1);
                }
                else
                {
                    //通知页面
                    if (orderNoAry2 == "1")
                    {
                        int orderStatus = OrderBLL.GetOrderStatus(orderNoAry);

                        
                        if (orderStatus == 1)
                        {
                            sysMsg = "成功！";
                          
                        }
                        else if (orderStatus == 2)
                        {
                            sysMsg = "<img alt='充值中' src='imagescz/loding.gif' /> 处理中";
                          
                        }
                        else
                        {
                            sysMsg = "失败";
                        }
                    }
                    else
                    {
                        // When a single order's sub-state is not "1", its stored error text is
                        // shown as it is.
                        sysMsg = orderNoAry3;
                  
                    }
                }

               
            }
            catch
            {
                sysMsg = "无充值信息";
            }
        }

        //订单状态字段（0未知订单状态 1成功 2正在充值 3失败【取消】）
        private int UpdateOrderState(string billNo)
        {
            // Marks the order with status 1. Any exception returns 0 in place of the update
            // result.
            try
            {
                OrderModel model = new OrderModel();
                model.status = 1;
                model.orderNo = billNo;
                return OrderBLL.UpdateOrderState(model);
            }
            catch
            {
                return 0;
            }
        }
    }
}
