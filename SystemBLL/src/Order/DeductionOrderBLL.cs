/*
 * Reads and writes order-deduction settings kept in two tables: per-agent totals in SysDeduction,
 * keyed by agentID, and per-member values in DeductionOrder, keyed by userID. It also counts and
 * looks up rows in orders. Each static method builds SQL text in a StringBuilder and passes it to
 * DAL, either with SqlParameter values or with integer filters formatted straight into the text.
 * The class holds no state between calls. Exists and ExistsSysDeduction test the same keys that
 * UpdateData and UpdateSysDeduction match on, so a caller can use them to choose between an insert
 * and an update.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Order;
namespace SystemBLL.Order
{
    public class DeductionOrderBLL
    {

        /// <summary>
        /// 新增扣量总体情况设置
        /// </summary>
        public static int AddSysDeduction(DeductionOrderModel orderEntity)
        {
            int rows;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into SysDeduction(");
                strSql.Append("agentID,cardCount,mobileCount,createDate)");
                strSql.Append(" values (");
                strSql.Append("@agentID,@cardCount,@mobileCount,@createDate)");

                SqlParameter[] parameters =
				   {
                    new SqlParameter("@agentID", orderEntity.agentID),
                    new SqlParameter("@cardCount", orderEntity.cardCount),
                    new SqlParameter("@mobileCount", orderEntity.mobileCount),
                    new SqlParameter("@createDate", DateTime.Now)
                    };
                rows = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is rethrown to the caller, so
                // rows is returned only on success.
                throw ex;
            }
            return rows;
        }
        /// <summary>
        /// 统计卡类的订单数
        /// </summary>
        public static int CardCount(DeductionOrderModel orderEntity)
        {
            int orderCount;
            try
            {
                StringBuilder sb = new StringBuilder();
                // The WHERE clause deliberately ends with "and". Each optional filter also ends
                // with "and", and the closing " 1=1 " completes the expression whether or not a
                // filter was added.
                sb.Append("select count(id) as orderCount  from orders where status!=0 and (type!='联通短信' and type!='移动短信' and type!='小灵通') and ");
                // A userID of 0 means all users. For example, userID 5 produces "... and  userID=5
                // and  1=1 ".
                if (orderEntity.userID != 0)
                {
                    sb.AppendFormat(" userID={0} and ", orderEntity.userID);
                }
                sb.Append(" 1=1 ");
                // COUNT returns a single scalar value, which is converted to text and parsed back
                // into an int.
                orderCount = int.Parse(DAL.ExecuteScalar(sb.ToString()).ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return orderCount;
        }
        /// <summary>
        /// 删除扣量
        /// </summary>
        public static int DeleteData(DeductionOrderModel orderEntity)
        {
            int rows;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from DeductionOrder ");
                strSql.Append(" where userID=@userID and agentID=@agentID ");

                SqlParameter[] parameters =
				   {
					new SqlParameter("@userID", orderEntity.userID),
                    new SqlParameter("@agentID", orderEntity.agentID)
					};

                rows = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }
        /// <summary>
        /// 是否存在扣量
        /// </summary>
        public static bool Exists(DeductionOrderModel orderEntity)
        {
            bool isExists;
            try
            {
                StringBuilder strSql = new StringBuilder("select * from DeductionOrder");
                strSql.Append(" where userID=@userID ");
                SqlParameter[] parameters =
				   {
					new SqlParameter("@userID", orderEntity.userID)};
                isExists = DAL.Exists(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isExists;
        }
        /// <summary>
        /// 检查当前代理商扣量总体情况是否设置
        /// </summary>
        public static bool ExistsSysDeduction(DeductionOrderModel orderEntity)
        {
            bool isExists;
            try
            {
                StringBuilder strSql = new StringBuilder("select * from SysDeduction");
                strSql.Append(" where agentID=@agentID ");
                SqlParameter[] parameters =
				   {
					new SqlParameter("@agentID", orderEntity.agentID)};
                isExists = DAL.Exists(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isExists;
        }
        /// <summary>
        /// 获取代理商下面会员扣量情况
        /// </summary>
        public static DataSet GetList(DeductionOrderModel orderEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select userID,userName,cardCount,mobileCount,createDate from ");
                strSql.Append(" DeductionOrder a inner join users b on a.userID=b.id where ");
                if (orderEntity.agentID != 0)
                {
                    // The integer ID is formatted directly into the text, and the trailing "and"
                    // is closed by the "1=1" appended below.
                    strSql.AppendFormat(" b.parentID={0} and ", orderEntity.agentID);
                }
                if (orderEntity.userID != 0)
                {
                    strSql.AppendFormat("userID={0} and ", orderEntity.userID);
                }
                strSql.Append("  1=1 order by createDate desc");
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// 获取订单号的计费类型和金额
        /// </summary>
        public static DataSet GetPayInfo(DeductionOrderModel orderEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select userID,type,price from orders where ");
                // A null orderNo becomes an empty literal, and each single quote is doubled inside
                // the literal. For example, A'1 becomes orderNo='A''1'.
                strSql.AppendFormat(" orderNo='{0}' ", (orderEntity.orderNo ?? string.Empty).Replace("'", "''"));
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// 代理商扣量设置
        /// </summary>
        public static DataSet GetSysDeduction(DeductionOrderModel orderEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select id,agentID,cardCount,mobileCount,createDate from SysDeduction ");
                // WHERE is added only when filtering, so no "1=1" terminator is needed here.
                if (orderEntity.agentID != 0)
                {
                    strSql.AppendFormat(" where agentID={0} ", orderEntity.agentID);
                }
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// 会员扣量设置
        /// </summary>
        public static DataSet GetUserDeduction(DeductionOrderModel orderEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select a.id as userID,userName,cardCount,mobileCount,createDate from ");
                strSql.Append(" users a left join DeductionOrder b on a.id=b.userID where ");
                if (orderEntity.userID != 0)
                {
                    strSql.AppendFormat(" a.id={0} and ", orderEntity.userID);
                }
                if (orderEntity.agentID != 0)
                {
                    strSql.AppendFormat(" a.parentID={0} and ", orderEntity.agentID);
                }
                strSql.Append(" 1=1 ");
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static int InsertData(DeductionOrderModel orderEntity)
        {
            int rows;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into DeductionOrder(");
                strSql.Append("agentID,userID,cardCount,mobileCount,createDate)");
                strSql.Append(" values (");
                strSql.Append("@agentID,@userID,@cardCount,@mobileCount,@createDate)");

                SqlParameter[] parameters =
				   {
                    new SqlParameter("@agentID", orderEntity.agentID),
                    new SqlParameter("@userID", orderEntity.userID),
                    new SqlParameter("@cardCount", orderEntity.cardCount),
                    new SqlParameter("@mobileCount", orderEntity.mobileCount),
                    new SqlParameter("@createDate", DateTime.Now)
                    };
                rows = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }
        /// <summary>
        /// 统计手机短信类订单数
        /// </summary>
        public static int MobileCount(DeductionOrderModel orderEntity)
        {
            int orderCount;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select count(id) as orderCount from orders where status!=0 and (type='联通短信' or type='移动短信' or type='小灵通') and ");
                if (orderEntity.userID != 0)
                {
                    sb.AppendFormat(" userID={0} and ", orderEntity.userID);
                }
                sb.Append(" 1=1 ");
                orderCount = int.Parse(DAL.ExecuteScalar(sb.ToString()).ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return orderCount;
        }
        /// <summary>
        /// 更新扣量
        /// </summary>
        public static int UpdateData(DeductionOrderModel orderEntity)
        {
            int rows;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update DeductionOrder set ");
                strSql.Append("cardCount=@cardCount,");
                strSql.Append("mobileCount=@mobileCount,");
                // createDate is refreshed on every update, so it holds the time of the last save
                // rather than when the row was first created.
                strSql.Append("createDate=@createDate");
                strSql.Append(" where userID=@userID ");

                SqlParameter[] parameters =
				   {
					new SqlParameter("@userID", orderEntity.userID),
					new SqlParameter("@cardCount", orderEntity.cardCount),
					new SqlParameter("@mobileCount", orderEntity.mobileCount),
                    new SqlParameter("@createDate", DateTime.Now)
					};

                rows = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }
        /// <summary>
        /// 更新代理商扣量总体情况
        /// </summary>
        public static int UpdateSysDeduction(DeductionOrderModel orderEntity)
        {
            int rows;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update SysDeduction set ");
                strSql.Append("cardCount=@cardCount,");
                strSql.Append("mobileCount=@mobileCount,");
                strSql.Append("createDate=@createDate");
                strSql.Append(" where agentID=@agentID ");

                SqlParameter[] parameters =
				   {
					new SqlParameter("@agentID", orderEntity.agentID),
					new SqlParameter("@cardCount", orderEntity.cardCount),
					new SqlParameter("@mobileCount", orderEntity.mobileCount),
                    new SqlParameter("@createDate", DateTime.Now)
					};

                rows = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }
    }
}
