/*
 * Static methods record payments in ClearingRecord and report on them, either for agents or for
 * users. The types field picks the account table: 0 joins agent and renames agentName to userName,
 * and 1 joins users, so both cases give the caller the same column names. GetAgentClearing instead
 * totals the agentPrice of past paid orders under each agent, and DeleteData clears payments up to
 * a given date. Queries go through DAL; optional type and user filters are chained with a trailing
 * 1=1.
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
    /// 付款记录
    /// </summary>
    public class ClearingRecordBLL
    {

        #region 删除数据----2014年12月1日

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="clearingEntity"></param>
        /// <returns></returns>
        public static int DeleteData(ClearingRecordModel clearingEntity)
        {
            StringBuilder str = new StringBuilder();
            // Removes every payment dated from a fixed early start up to and including @payDate. A
            // null payDate becomes a NULL bound, which matches no row.
            str.Append("delete from  dbo.ClearingRecord where paydate between '2000-01-01 0:0:00' and  ");
            str.Append(" @payDate ");
            SqlParameter[] par =
				{
					new SqlParameter("@payDate", (object)clearingEntity.payDate ?? DBNull.Value)
				};
            return DAL.ExecuteNonQuery(str.ToString(), par);
        }
        #endregion

        #region 获得流水记录----2014年12月1日
        /// <summary>
        /// 获得流水记录
        /// </summary>
        /// <param name="clearingEntity"></param>
        /// <returns></returns>
        public static DataSet GetAgentClearing(ClearingRecordModel clearingEntity)
        {
            DataSet ds;
            try
            {

                StringBuilder str = new StringBuilder();
                // The left joins keep agents that have no users or no matching orders, and isnull
                // turns their empty sum into 0. The order conditions sit in the join's ON clause
                // rather than in WHERE, so they narrow which orders are summed without dropping
                // the agent row. Only orders created before today count: the cutoff is today's
                // date formatted yyyy-MM-dd, which SQL Server reads as midnight.
                str.Append(" SELECT a.id, agentName,isnull(sum(agentPrice),0)as agentPrice from ");
                str.Append(" agent a left join users b on a.id=b.parentid left join orders c on b.id=c.userid and agentstate=0 and status=1 and c.CreateDate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "' ");
                str.Append(" where ");
                // userID here filters on the agent id; a value of 0 lists every agent.
                if (clearingEntity.userID != 0)
                {
                    str.AppendFormat(" a.id={0} and ", clearingEntity.userID);
                }
                str.Append(" 1=1 group by a.id,agentName order by agentPrice desc ");
                ds = DAL.ExecuteDataSet(str.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }
        #endregion

        #region 获得付款记录-----2014年12月1日

        /// <summary>
        /// 获得付款记录
        /// </summary>
        /// <param name="clearingEntity"></param>
        /// <returns></returns>
        public static DataSet GetList(ClearingRecordModel clearingEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder str = new StringBuilder();
                str.Append("select a.id,");
                if (clearingEntity.types == 0)
                {
                    str.Append("agentName as userName,");
                }
                else
                {
                    str.Append("userName,");
                }
                str.Append(" b.bankName,b.bankType,b.bankCard,b.payMoney,b.remark,payDate from ");

                // The table follows types, and types is repeated in the WHERE so only records of
                // that kind are joined to it.
                if (clearingEntity.types == 0)
                {
                    str.AppendFormat("agent a inner join ClearingRecord b on a.id=b.userID where types={0} and ", clearingEntity.types);
                }
                else if (clearingEntity.types == 1)
                {
                    str.AppendFormat("users a inner join ClearingRecord b on a.id=b.userID  where types={0} and ", clearingEntity.types);
                }
                // A userID of 0 leaves out the account filter and lists all accounts of the chosen
                // type.
                if (clearingEntity.userID != 0)
                {
                    str.AppendFormat(" b.userID={0} and ", clearingEntity.userID);
                }

                // Without dates, the range runs from a fixed early start to today. An empty string
                // keeps the default; any other text replaces it.
                string dateBegin = "2000-01-01";
                string dateEnd = DateTime.Now.ToString("yyyy-MM-dd");
                if (clearingEntity.dateBegin != "")
                {
                    dateBegin = clearingEntity.dateBegin;
                }
                if (clearingEntity.dateEnd != "")
                {
                    dateEnd = clearingEntity.dateEnd;
                }
                str.Append(" payDate between @dateBegin and @dateEnd and ");

                str.Append(" 1=1 order by payDate desc ");

                // Times are appended to the date strings to cover whole days. Example: a dateEnd
                // of D becomes "D 23:59:59", so payments made on that last day are included.
                SqlParameter[] par =
				{
					new SqlParameter("@dateBegin", dateBegin + " 0:0:01"),
					new SqlParameter("@dateEnd", dateEnd + " 23:59:59")
				};

                ds = DAL.ExecuteDataSet(str.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return ds;
        }
        #endregion

        #region 插入数据----2014年12月1日

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="clearingEntity"></param>
        /// <returns></returns>
        public static int InsertData(ClearingRecordModel clearingEntity)
        {
            int result;
            try
            {
                StringBuilder strSql = new StringBuilder();


                strSql.Append("insert into ClearingRecord(");
                strSql.Append("types,userID,bankName,bankType,bankCard,payMoney,remark,payDate)");
                strSql.Append(" values (");
                strSql.Append("@types,@userID,@bankName,@bankType,@bankCard,@payMoney,@remark,@payDate)");
                strSql.Append(";select @@IDENTITY");
                // The parameters are built from values alone, so their SQL types are inferred from
                // each model field.
                SqlParameter[] par =
				{	
					new SqlParameter("@types",clearingEntity.types),
					new SqlParameter("@userID",clearingEntity.userID),
					new SqlParameter("@bankName",clearingEntity.bankName),
					new SqlParameter("@bankType",clearingEntity.bankType),
					new SqlParameter("@bankCard",clearingEntity.bankCard),
					new SqlParameter("@payMoney",clearingEntity.payMoney),
					new SqlParameter("@remark",clearingEntity.remark),
					new SqlParameter("@payDate",clearingEntity.payDate)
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

        #region  获得结算列表-----2014年12月1日

        /// <summary>
        /// 获得结算列表
        /// </summary>
        /// <param name="clearingEntity"></param>
        /// <returns></returns>
        public static DataSet PayStatistics(ClearingRecordModel clearingEntity)
        {
            DataSet ds;

            try
            {
                StringBuilder str = new StringBuilder();
                str.Append("select a.id,");
                if (clearingEntity.types == 0)
                {
                    str.Append("agentName as userName,");
                }
                else
                {
                    str.Append("userName,");
                }
                // Sums payMoney per account over all dates, since no date range is applied in this
                // query.
                str.Append(" sum(b.payMoney)as payMoney from ");

                if (clearingEntity.types == 0)
                {
                    str.AppendFormat("agent a inner join ClearingRecord b on a.id=b.userID where types={0} and ", clearingEntity.types);
                }
                else if (clearingEntity.types == 1)
                {
                    str.AppendFormat("users a inner join ClearingRecord b on a.id=b.userID  where types={0} and ", clearingEntity.types);
                }
                if (clearingEntity.userID != 0)
                {
                    str.AppendFormat(" b.userID={0} and ", clearingEntity.userID);
                }

                // The GROUP BY must name the same column the SELECT chose, agentName for type 0
                // and userName otherwise, or SQL Server rejects the query. ORDER BY payMoney has
                // no desc, so the smallest totals come first.
                if (clearingEntity.types == 0)
                {
                    str.Append(" 1=1 group by a.id,agentName order by payMoney ");
                }
                else
                {
                    str.Append(" 1=1 group by a.id,userName order by payMoney ");
                }
                ds = DAL.ExecuteDataSet(str.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        #endregion
    }
}
