/*
 * Handles a payment-result notification sent as a query string. Page_Load reads the fields and
 * loads the merchant id and key from interface record 3; then yanzheng checks the result code, the
 * merchant id and an upper-case MD5 signature. Only a fully verified notice reaches the order
 * step. That step runs under a static lock: it rewrites the order amount when it differs from the
 * paid amount, then updates the status and sends the follow-up notice when OrderBLL.CheckStatus
 * allows it. Each outcome ends the response with a short text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel.Sys;
using SystemBLL.Sys;
using SystemModel.Order;
using SystemBLL.Order;
using SystemBLL.Agent;
using SystemComm;

namespace SystemWeb
{
    /// <summary>
    /// 接收易宝返回结果页面类
    /// </summary>
    public partial class Pay_721k_Callback : System.Web.UI.Page
    {
        /// <summary>
        /// 交易状态,成功时返回" 0000 ",失败时返回错误码
        /// </summary>
        private string pay_result = "";
        /// <summary>
        /// webcharge平台的交易流水号
        /// </summary>
        private string transaction_id = "";
        /// <summary>
        /// 商户号
        /// </summary>
        private string bargainor_id = "";
        /// <summary>
        /// 支付平台的订单号
        /// </summary>
        private string sp_billno = "";
        /// <summary>
        /// 支付描述
        /// </summary>
        private string pay_info = "";
        /// <summary>
        /// 支付金额
        /// </summary>
        private string total_fee = "";
        /// <summary>
        /// 支付平台的自定义域
        /// </summary>
        private string attach = "";
        /// <summary>
        /// 支付平台返回的自定义码值
        /// </summary>
        private string zidy_code = "";
        /// <summary>
        /// 支付平台返回的MD5签名明文加密校验数据
        /// </summary>
        private string sign = "";
        /// <summary>
        /// 商户号
        /// </summary>
        private string spID = "";
        /// <summary>
        /// 商户密钥
        /// </summary>
        private string key = "";

        /// <summary>
        /// 页面载入事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    //获取返回的数据
                    pay_result = Request.QueryString["pay_result"].Trim();
                    // A missing query parameter makes Trim throw, and the catch below turns that
                    // into the parameter-error reply.
                    transaction_id = Request.QueryString["transaction_id"].Trim();
                    bargainor_id = Request.QueryString["bargainor_id"].Trim();
                    sp_billno = Request.QueryString["sp_billno"].Trim();
                    total_fee = Request.QueryString["total_fee"].Trim();
                    attach = Request.QueryString["attach"].Trim();
                    sign = Request.QueryString["sign"].Trim();
                    //商户数据
                    InterfaceModel intModel = new InterfaceModel();
                    // Interface record 3 supplies the expected merchant id (customerID) and the
                    // signing key (sKey).
                    intModel.id = 3;
                    DataSet ds = InterfaceBLL.GetList(intModel);
                    spID = ds.Tables["ds"].Rows[0]["customerID"].ToString().Trim();
                    key = ds.Tables["ds"].Rows[0]["sKey"].ToString().Trim();
                }
                catch
                {
                    //页面异常结束并输出错误提示
                    Response.Write("参数错误！");
                    // Response.End throws ThreadAbortException, so yanzheng is not reached after a
                    // read failure.
                    Response.End();
                }
                //验证数字签名数据
                yanzheng();
            }
        }

        /// <summary>
        /// 验证数字签名数据
        /// </summary>
        /// <returns></returns>
        private void yanzheng()
        {
            //返回值为0时表示支付服务器发来的订单信息格式全部正确，此时应该检验签名
            if (pay_result == "0")
            {
                //计算得出通知验证结果
                string src = "pay_result=" + pay_result
                    + "&bargainor_id=" + bargainor_id
                    + "&sp_billno=" + sp_billno
                    + "&total_fee=" + total_fee
                    + "&attach=" + attach +
                    "&key=" + key;
                //取得MD5签名
                string parm_sign = Encrypt.MD5Encrypt(src).ToUpper();
                //检查此通知中所包含的商户号信息以及md5验证数据是否合法
                //商户号参与签名的计算可以确保该请求是完整的而且确实是从支付服务器发送来的
                //而不是由第三方伪造、拼凑而成的
                if (spID == bargainor_id)//第一步，检查商户号是否正确
                {
                    // The signed text is pay_result, bargainor_id, sp_billno, total_fee and
                    // attach, in that order, then the key; transaction_id is not part of it. The
                    // comparison is case-sensitive, so the sent sign must be upper-case hex.
                    if (parm_sign == sign)//第二步，检查md5验证数据是否与商户拼凑的md5相同
                    {
                        // The shared static lock lets only one notification at a time within this
                        // application run the amount fix and the status change.
                        lock (thisLock)
                        {
                            // The stored price and the paid total_fee are compared as floats. On
                            // any difference RepairOrder rewrites the order with the paid amount
                            // before the status step.
                            if (OrderBLL.GetOrderPrice(sp_billno) != float.Parse(total_fee))
                            {
                                UpdateOrders.RepairOrder(sp_billno, float.Parse(total_fee));
                            }
                            // CheckStatus decides whether the order still needs processing. The
                            // status update and SendYb run only when it returns true.
                            if (OrderBLL.CheckStatus(sp_billno))
                            {
                                int result = OrderState.OrderUpdateState(sp_billno);//修改订单状态
                                SensYb sensYb = new SensYb();
                                sensYb.SendYb(sp_billno, CBType.Gw);
                            }
                        }
                        // "OK" is written for every notice that passes both checks, whether or not
                        // the order was processed this time.
                        Response.Write("OK");
                        Response.End();
                    }
                    else
                    {
                        Response.Write("签名错误");
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("sp商号错误");
                    Response.End();
                }
            }
            else
            {
                Response.Write("订单失败！");
                Response.End();
            }
        }
        /// <summary>
        /// Static, so every request to this page locks on the same object.
        /// </summary>
        private static object thisLock = new object();
    }
}
