/*
 * Static methods manage withdrawal requests held in two tables. Reckoning rows carry a types flag,
 * 0 for agents and 1 for users as the joins show. They also carry a Status that the list queries
 * require to be 0 and that UpdateState sets to 1. Exists checks for a request already made today,
 * and the two Reckoning list methods set each account's earnings from past paid orders beside its
 * Status 0 rows. The tixian methods list requests joined to user bank details, split by the
 * ischeck flag; all SQL goes through DAL.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Sys;
namespace SystemBLL.Sys
{
    /// <summary>
    /// 提现记录
    /// </summary>
    public class ReckoningBLL
    {
        #region 删除数据-----2014年12月1日

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static int Delete(ReckoningModel reckoningEntity)
        {
            int result;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Deletes by id alone; the userID and types on the model are not checked.
                strSql.Append("delete from Reckoning ");
                strSql.Append(" where id=@id ");
                SqlParameter[] par =
				{
					new SqlParameter("@id", reckoningEntity.id)
				};

                result = DAL.ExecuteNonQuery(strSql.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion

        #region 当天所选提现信息是否存在-----2014年12月1日

        /// <summary>
        /// 当天所选提现信息是否存在 
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static bool Exists(ReckoningModel reckoningEntity)
        {
            bool exists;

            try
            {
                StringBuilder str = new StringBuilder();

                str.Append("select * from Reckoning");
                // datediff(day, date, getdate())=0 keeps rows whose date falls on the server's
                // current calendar day. A row from late yesterday does not count, even if it is
                // only minutes old.
                str.Append(" where userID=@userID and types=@types and datediff(day,date,getdate())=0 ");

                SqlParameter[] par =

                {
                   new SqlParameter("@userID",reckoningEntity.userID),
                   new SqlParameter("@types",reckoningEntity.types)
                };

                exists = DAL.Exists(str.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return exists;
        }
        #endregion

        #region 获得代理提现记录-----2014年12月1日

        /// <summary>
        /// 获得代理提现记录
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static DataSet GetAgentReckoningList(ReckoningModel reckoningEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder str = new StringBuilder();

                // The inner join to Reckoning keeps only agents that have a Reckoning row of type
                // 0 with Status 0. The left joins reach each agent's users and their orders.
                str.Append(" SELECT a.id, agentName,a.pay,a.notPay,isnull(sum(agentPrice),0)as agentPrice,date,a.bankUser,a.bankType,a.bankCard from  ");

                str.Append(" agent a left join users b on a.id=b.parentid left join orders c on b.id=c.userid inner join Reckoning d on a.id=d.userID and  ");

                // Orders count only when agentstate is 0, status is 1 and they were created before
                // today's midnight; today's date is formatted into the query text.
                str.Append(" d.types=0 and d.Status=0  and agentstate=0 and c.status=1 and c.CreateDate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "'  ");

                // date is in the GROUP BY, so an agent with Status 0 requests on two different
                // dates yields two rows, each with its own sum.
                str.Append(" group by a.id,agentName,a.pay,a.notPay,date,a.bankUser,a.bankType,a.bankCard order by agentPrice desc  ");
                ds = DAL.ExecuteDataSet(str.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        #endregion

        #region 获得用户提现记录-----2014年11月26日

        /// <summary>
        /// 获得用户提现记录
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static DataSet GetList(ReckoningModel reckoningEntity)
        {

            DataSet ds;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select id,types,userID,remark,Status,date ");
                sb.Append(" FROM Reckoning where ");
                // A types value of -1 means all types, and a userID of 0 means all users. Each
                // filter ends in "and", which the closing 1=1 completes. Example: types 1 and
                // userID 0 give "where types=1 and 1=1 order by date desc".
                if (reckoningEntity.types != -1)
                {
                    sb.AppendFormat(" types={0} and ", reckoningEntity.types);
                }
                if (reckoningEntity.userID != 0)
                {
                    sb.AppendFormat("userID={0} and ", reckoningEntity.userID);
                }

                sb.Append(" 1=1 order by date desc ");

                ds = DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }
        #endregion

        #region 获得未审核提现申请记录列表-----2014年12月1日

        /// <summary>
        /// 获得未审核提现申请记录列表
        /// </summary>
        /// <returns></returns>
        public static DataSet GetNoPayTxList()
        {

            StringBuilder sb = new StringBuilder();
            // Only requests with ischeck = 0, oldest createtime first. The inner join drops any
            // request whose userid has no users row.
            sb.Append("SELECT     users.userName, users.bankType, users.bankUser, users.bankCard, tixian.actmoney, tixian.id,tixian.userid,tixian.money,tixian.checktime, tixian.ischeck, ");
            sb.Append(" tixian.createtime, users.pay ");
            sb.Append("FROM tixian INNER JOIN ");
            sb.Append(" users ON tixian.userid = users.id ");
            sb.Append("WHERE     (tixian.ischeck = 0) order by createtime asc");
            return DAL.ExecuteDataSet(sb.ToString());

        }
        #endregion

        #region 获得已审核提现申请记录列表----2014年12月1日

        /// <summary>
        /// 获得已审核提现申请记录列表
        /// </summary>
        /// <returns></returns>
        public static DataSet GetPayTxList()
        {
            // Same columns and join as GetNoPayTxList, but for ischeck = 1, with the newest
            // checktime first.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT     users.userName, users.bankType, users.bankUser, users.bankCard, tixian.actmoney, tixian.id,tixian.userid,tixian.money,tixian.checktime, tixian.ischeck, ");
            sb.Append(" tixian.createtime, users.pay ");
            sb.Append("FROM tixian INNER JOIN ");
            sb.Append(" users ON tixian.userid = users.id ");
            sb.Append("WHERE     (tixian.ischeck = 1)  order by checktime desc ");
            return DAL.ExecuteDataSet(sb.ToString());
        }
        #endregion

        #region 获得单条的未审核提现申请信息----2014年12月1日

        /// <summary>
        /// 获得单条的未审核提现申请信息
        /// </summary>
        /// <param name="tid">当前ID</param>
        /// <returns></returns>
        public static DataSet GetSingleNoPayInfo(int tid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT     users.userName, users.bankType, users.bankUser, users.bankCard, tixian.actmoney, tixian.id,tixian.userid,tixian.money,tixian.checktime, tixian.ischeck, ");
            sb.Append(" tixian.createtime, users.pay ");
            sb.Append("FROM tixian INNER JOIN ");
            sb.Append(" users ON tixian.userid = users.id ");
            // Filters on tixian.id alone with no ischeck condition, so the row comes back whatever
            // its check state.
            sb.Append("WHERE tixian.id=@id order by createtime asc");

            SqlParameter[] par =
				{
					new SqlParameter("@id",tid)
				};

            return DAL.ExecuteDataSet(sb.ToString(), par);
        }
        #endregion

        #region 插入数据----2014年12月1日

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static int InsertData(ReckoningModel reckoningEntity)
        {
            int result;

            try
            {
                StringBuilder strSql = new StringBuilder();
                // Status and date come from the model rather than being set here, so the caller
                // decides the initial state and timestamp.
                strSql.Append("insert into Reckoning(");
                strSql.Append("types,userID,remark,Status,date)");
                strSql.Append(" values (");
                strSql.Append("@types,@userID,@remark,@Status,@date)");
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] par =
				{
					new SqlParameter("@types", reckoningEntity.types),
					new SqlParameter("@userID", reckoningEntity.userID),
					new SqlParameter("@remark", reckoningEntity.remark),
					new SqlParameter("@Status", reckoningEntity.Status),
					new SqlParameter("@date", reckoningEntity.date)
				};


                result = DAL.ExecuteNonQuery(strSql.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return result;
        }
        #endregion

        #region 获得用户提现记录-----2014年11月22日

        /// <summary>
        /// 获得用户提现记录
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static DataSet GetUserReckoningList(ReckoningModel reckoningEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder str = new StringBuilder();

                str.Append("select a.id,a.userName,pay,notPay,isnull(sum(userPrice),0) as userPrice,date,bankUser,bankType,bankCard from  ");

                // The inner join keeps only users with a Reckoning row of type 1 and Status 0.
                // userPrice is summed from their orders with status 1 and state 0 created before
                // today, and isnull turns an empty sum into 0.
                str.Append(" users a left join orders b on a.id=b.userID inner join Reckoning c on a.id=c.userID and ");

                str.Append(" c.types=1 and c.Status=0 and CreateDate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "' and b.status=1 and b.state=0 ");



                // Rows sort by earnings, then pay, then notPay, each largest first. date is
                // grouped, so each request date gives its own row.
                str.Append(" group by a.id,userName,pay,notPay,date,bankUser,bankType,bankCard order by userPrice desc,pay desc,notPay desc ");

                ds = DAL.ExecuteDataSet(str.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }
        #endregion

        #region 更新状态-----2014年12月1日

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="reckoningEntity"></param>
        /// <returns></returns>
        public static int UpdateState(ReckoningModel reckoningEntity)
        {
            int result;
            try
            {
                StringBuilder str = new StringBuilder();

                str.Append("update Reckoning set ");
                str.Append("Status=1 ");
                // Marks every Reckoning row of that types and userID, not only one request. All
                // earlier rows for the account also end with Status 1 and drop out of the lists
                // that require Status 0.
                str.Append(" where types=@types and userID=@userID ");
                SqlParameter[] par =
				{
					new SqlParameter("@types", reckoningEntity.types),
					new SqlParameter("@userID", reckoningEntity.userID),
				};

                result = DAL.ExecuteNonQuery(str.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion
    }
}
