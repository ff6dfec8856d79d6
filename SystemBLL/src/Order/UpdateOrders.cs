/*
 * Recomputes the money split of one order and writes it back to the orders table. RepairOrder
 * finds the game configuration by the order number, maps its payment type text to a numeric code,
 * then reads the user's rate, the parent agent's rate and the payment type's cost rate, using
 * payment-type defaults when a user or agent rate cannot be read. From these it derives userPrice,
 * agentPrice and sysPrice as percentages of money and updates the order row. Progress and
 * exceptions are appended to a daily log file, and exceptions from the body are not passed to the
 * caller.
 */
using System;
using System.IO;
using System.Text;
using SystemBLL;
using System.Data;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel;
using SystemBLL.Game;
using SystemModel.User;
using SystemBLL.User;
using SystemModel.Agent;
using SystemBLL.Agent;
using SystemModel.Game;
namespace SystemBLL.Order
{
    public class UpdateOrders
    {
        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <param name="money">金额</param>
        public static void RepairOrder(string orderNo, float money)
        {
            try
            {
                //通过参数获取订单编号 npcName
                GameInfoModel modelGame = new GameInfoModel();
                // The order number is the lookup key, placed in npcName; only the first row of
                // table ds is read, and a missing row throws into the outer catch with no update
                // made.
                modelGame.npcName = orderNo;
                DataSet ds = GameInfoDLL.GetGameConfig(modelGame);//取公共的参数

                int gameID = int.Parse(ds.Tables["ds"].Rows[0]["gameID"].ToString());//渠道游戏编号
                int fatherUserId = int.Parse(ds.Tables["ds"].Rows[0]["userID"].ToString());//渠道编号


                string payMode = ds.Tables["ds"].Rows[0]["type"].ToString();//支付方式
                int payType = 0;//支付方式
                // The configured type text maps to the codes 1 to 23; any other text gives 0,
                // which skips the whole recalculation after the log line.
                switch (payMode)
                {
                    case "网银支付":
                        payType = 1;
                        break;
                    case "支付宝":
                        payType = 2;
                        break;
                    case "财付通":
                        payType = 3;
                        break;
                    case "联通充值卡":
                        payType = 4;
                        break;
                    case "神州行全国卡":
                        payType = 5;
                        break;
                    case "神州行地方卡":
                        payType = 6;
                        break;
                    case "盛大一卡通":
                        payType = 7;
                        break;
                    case "骏网一卡通":
                        payType = 8;
                        break;
                    case "QB卡":
                        payType = 9;
                        break;
                    case "征途一卡通":
                        payType = 10;
                        break;
                    case "久游一卡通":
                        payType = 11;
                        break;
                    case "完美一卡通":
                        payType = 12;
                        break;
                    case "网易一卡通":
                        payType = 13;
                        break;
                    case "搜狐一卡通":
                        payType = 14;
                        break;
                    case "电信充值卡":
                        payType = 15;
                        break;
                    case "天宏一卡通":
                        payType = 16;
                        break;
                    case "5173充值卡":
                        payType = 17;
                        break;
                    case "光宇一卡通":
                        payType = 18;
                        break;
                    case "纵游一卡通":
                        payType = 19;
                        break;
                    case "天下一卡通":
                        payType = 20;
                        break;
                    case "短信支付":
                        payType = 21;
                        break;
                    case "声讯一卡通":
                        payType = 22;
                        break;
                    case "预留":
                        payType = 23;
                        break;
                    default:
                        payType = 0;
                        break;
                }
                // One log file per day, named by the date as yyyyMMdd under the base directory's
                // log folder; that folder must already exist, since File.AppendAllText does not
                // create directories.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "log\\" + System.DateTime.Now.ToString("yyyyMMdd") + ".log";
                File.AppendAllText(fileName, "str=" + payMode + "orderNo=" + orderNo + ",money=" + money.ToString());
                if (payType != 0)
                {
                    float userPercent = 0;//用户点数
                    //用户点数
                    AwardModel policyEntity = new AwardModel();
                    policyEntity.userID = fatherUserId;
                    policyEntity.pid = payType;
                    DataSet ds1 = PayListDLL.GetUserCard(policyEntity);
                    // The user's own rate for this pay type is tried first; any failure reading
                    // it, such as no row, falls back to the pay type's default percentage.
                    try
                    {
                        userPercent = float.Parse(ds1.Tables["ds"].Rows[0]["percentage"].ToString());
                    }
                    catch
                    {
                        PayListModel modelTemp = new PayListModel();
                        modelTemp.id = payType;
                        userPercent = float.Parse(PayListDLL.GetPayTypeInfo(modelTemp).Tables["ds"].Rows[0]["percentage"].ToString());
                    }
                    float agentMoney = 0;//直属代理
                    float agentPercent = 0;//点数

                    UserInfoModel modelUser = new UserInfoModel();
                    modelUser.id = fatherUserId;
                    try
                    {
                        // A parentID of 0 means no agent, so agentPercent and agentMoney stay 0;
                        // any failure while reading the user or the agent defaults sets agentMoney
                        // to 0.
                        int agentID = Convert.ToInt32(UserInfoBLL.GetUser(modelUser).Tables["ds"].Rows[0]["parentID"].ToString());//代理编号
                        if (agentID != 0)//有代理
                        {

                            SystemModel.Agent.AgentTichengModel modelAgent = new SystemModel.Agent.AgentTichengModel();
                            modelAgent.type = payType;
                            modelAgent.agentID = agentID;
                            try
                            {
                                agentPercent = float.Parse(AgentInfoBLL.GetAgentTicheng(modelAgent).Tables["ds"].Rows[0]["percentage"].ToString());
                                // The agent rate is a total from which the user's share is
                                // subtracted, so the agent earns only the gap, e.g. 95 - 90 = 5
                                // percent.
                                agentPercent = agentPercent - userPercent;
                                agentMoney = agentPercent / 100 * money;
                            }
                            catch
                            {
                                PayListModel modelTemp = new PayListModel();
                                modelTemp.id = payType;
                                agentPercent = float.Parse(PayListDLL.GetPayTypeInfo(modelTemp).Tables["ds"].Rows[0]["agentPercentage"].ToString());
                                agentPercent = agentPercent - userPercent;
                                agentMoney = agentPercent / 100 * money;
                            }

                        }
                    }
                    catch
                    {
                        agentMoney = 0;
                    }


                    float cost = 0;//费率
                    float sysMoney = 0;//公司利润
                    PayListModel modelPay = new PayListModel();
                    modelPay.id = payType;
                    cost = float.Parse(PayListDLL.GetPayTypeInfo(modelPay).Tables["ds"].Rows[0]["cost"].ToString());
                    // With cost 0 the company share is 0; otherwise it is what cost leaves after
                    // the user and agent shares. Example: money 100, userPercent 90, agentPercent
                    // 5 and cost 97 give userPrice 90, agentPrice 5 and sysPrice 2, which add up
                    // to 97.
                    if (cost !=0)
                    {
                        //公司利润
                        sysMoney = ((cost - userPercent - agentPercent) / 100) * money;
                        File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log\\" + System.DateTime.Now.ToString("yyyyMMdd") + ".log", "cost=" + cost + ",userPercent=" + userPercent + ",agentPercent=" + agentPercent + ",money=" + money);
                    }else{
                        sysMoney = 0;
                    }
                    //修改订单
                    StringBuilder strSql = new StringBuilder();
                    // The four amounts are formatted straight into the SQL text, while orderNO
                    // goes in as a parameter, with a null order number sent as DBNull.
                    strSql.AppendFormat(" update orders set price={0},userPrice={1},agentPrice={2},sysPrice={3} ", money, (userPercent / 100) * money, agentMoney, sysMoney);
                    strSql.Append(" where orderNO=@orderNO");
                    SqlParameter[] parameters = {
                                                    new SqlParameter("@orderNO", (object)orderNo ?? DBNull.Value)
                                                };
                    DAL.ExecuteNonQuery(strSql.ToString(), parameters);
                    File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log\\" + System.DateTime.Now.ToString("yyyyMMdd") + ".log", "更新结果：" + strSql.ToString());
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the body end here and are logged; when the failure came before
                // the update, the order row is left as it was.
                File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log\\" + System.DateTime.Now.ToString("yyyyMMdd") + ".log", "异常：" + ex.ToString());
            }
        }
    }
}
