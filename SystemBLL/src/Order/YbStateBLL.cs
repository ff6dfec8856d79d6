/*
 * Builds and runs SQL against the YbState table, which is joined to users and games for reads, and
 * hands each statement to DAL for execution. Every method takes a YbStateModel whose fields act as
 * filters or column values, with sentinels (empty string, 0, -1, type "0", DateTime.MinValue)
 * meaning "not set". Filters are appended as "condition and" fragments and closed by a trailing
 * 1=1. Text values are either quote-doubled into the SQL or passed as SqlParameters. The methods
 * share no state, so they can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemModel.Order;
using SystemDAL;
using System.Text;
namespace SystemBLL.Order
{
    public class YbStateBLL
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; numbers and other objects are turned into text first.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Deletes rows matching every filter that is set; when state is -1, orderNo is empty and
        /// orderDate is DateTime.MinValue, the clause is just 1=1 and matches every row.
        /// </summary>
        public static int DeleteData(YbStateModel stateEntity)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("delete YbState where ");
            if (stateEntity.state != -1)
            {
                // A state of -1 skips this filter, so -1 cannot itself be used to delete rows by
                // state.
                strSql.AppendFormat("  state={0} and  ", stateEntity.state);
            }
            if (stateEntity.orderNo != "")
            {
                strSql.AppendFormat("  orderNo='{0}' and ", SqlText(stateEntity.orderNo));
            }
            if (stateEntity.orderDate != DateTime.MinValue)
            {
                // Strictly earlier than orderDate, so rows stamped exactly at that moment are
                // kept.
                strSql.Append("  orderDate<@orderDate and ");
            }
            // Closes the chain of trailing "and" fragments so the WHERE clause is valid whichever
            // filters were added.
            strSql.Append(" 1=1 ");
            // The @orderDate parameter is always supplied, even when the clause above does not
            // reference it.
            return DAL.ExecuteNonQuery(strSql.ToString(), new SqlParameter[] { new SqlParameter("@orderDate", stateEntity.orderDate) });
        }

        /// <summary>
        /// Lists rows with state 0 whose orderDate lies between dateBegin and dateEnd, newest
        /// createDate first, with user and game names from the left joins.
        /// </summary>
        public static DataSet GetErrList(YbStateModel stateEntity)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userName,gameName,gameUser,orderNo,type,sendCode,price,orderDate,a.state ,a.createDate ");
            strSql.Append(" from YbState a left join users b on a.userID=b.id left join games c on a.gameID=c.id  where  ");
            // Dates are inserted as given, with no time of day added, unlike GetList, so a
            // date-only dateEnd stops at that day's midnight.
            strSql.AppendFormat(" orderDate between '{0}' and '{1}' and ", SqlText(stateEntity.dateBegin), SqlText(stateEntity.dateEnd));
            strSql.AppendFormat(" a.state={0} and ", 0);

            strSql.Append(" 1=1  order by a.createDate desc");
            return DAL.ExecuteDataSet(strSql.ToString());
        }

        /// <summary>
        /// Searches with any mix of filters; each unset field is skipped, and only the date range
        /// is always applied.
        /// </summary>
        public static DataSet GetList(YbStateModel stateEntity)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userName,gameName,gameUser,orderNo,type,sendCode,price,orderDate,a.state ,a.createDate ");
            strSql.Append(" from YbState a left join users b on a.userID=b.id left join games c on a.gameID=c.id  where  ");
            if (stateEntity.userID != 0)
            {
                // b.id is users.id from the left join; a row with no matching user has a null b.id
                // and drops out of this filter.
                strSql.AppendFormat(" b.id={0} and ", stateEntity.userID);
            }
            if (stateEntity.userName != "")
            {
                strSql.AppendFormat(" userName='{0}' and ", SqlText(stateEntity.userName));
            }
            if (stateEntity.gameName != "")
            {
                strSql.AppendFormat(" gameName='{0}' and ", SqlText(stateEntity.gameName));
            }
            if (stateEntity.gameUser != "")
            {
                // gameUser goes in as @gameUser; the parameter is added at execution whether or
                // not this clause was appended.
                strSql.Append(" gameUser=@gameUser and ");
            }
            // "0" is the sentinel for any type, unlike the empty-string sentinel used by the other
            // text fields.
            if (stateEntity.type != "0")
            {
                strSql.AppendFormat(" type='{0}' and ", SqlText(stateEntity.type));
            }
            if (stateEntity.gameID != 0)
            {
                strSql.AppendFormat(" a.gameID={0} and ", stateEntity.gameID);
            }
            if (stateEntity.orderNo != "")
            {
                strSql.AppendFormat(" orderNo='{0}' and ", SqlText(stateEntity.orderNo));
            }

            // Appends midnight to dateBegin and 23:59:59 to dateEnd, so date-only inputs cover
            // both end days in full; if both hold the same day, the search spans that one day.
            strSql.AppendFormat(" orderDate between '{0} 0:0:00' and '{1} 23:59:59' and ", SqlText(stateEntity.dateBegin), SqlText(stateEntity.dateEnd));
            if (stateEntity.state != -1)
            {
                // -1 means any state, so 0 and 1 can both be searched for.
                strSql.AppendFormat(" a.state={0} and ", stateEntity.state);
            }
            if (stateEntity.sendCode != "")
            {
                strSql.AppendFormat(" sendCode='{0}' and ", SqlText(stateEntity.sendCode));
            }

            strSql.Append(" 1=1  order by a.createDate desc");
            return DAL.ExecuteDataSet(strSql.ToString(), new SqlParameter[] { new SqlParameter("@gameUser", stateEntity.gameUser) });
        }

        /// <summary>
        /// Inserts one row from the model; both branches use the same columns and parameters and
        /// differ only in the duplicate check.
        /// </summary>
        public static int InsertData(YbStateModel stateEntity)
        {
            
            if (stateEntity.orderNo != "")
            {
                StringBuilder strSql = new StringBuilder();
                // With an order number set, the row is inserted only when no row already has that
                // orderNo, so a second call with the same number adds nothing.
                strSql.Append(" if not exists(select * from YbState where orderNo=@orderNo) insert into YbState(");
                strSql.Append("state,createDate,userID,gameID,gameUser,orderNo,orderDate,type,sendCode,price)");
                strSql.Append(" values (");
                strSql.Append("@state,@createDate,@userID,@gameID,@gameUser,@orderNo,@orderDate,@type,@sendCode,@price)");
                // Reads back the new identity value; the result is handed to DAL.ExecuteNonQuery
                // like the rest of the batch.
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] parameters ={
                                     new SqlParameter("@state",SqlDbType.Int,4),
                                     new SqlParameter("@createDate",SqlDbType.DateTime),
                                     new SqlParameter("@userID",SqlDbType.Int,4),
                                     new SqlParameter("@gameID",SqlDbType.Int,4),
                                     new SqlParameter("@gameUser",SqlDbType.VarChar,200),
                                     new SqlParameter("@orderNo",SqlDbType.VarChar,200),
                                     new SqlParameter("@orderDate",SqlDbType.DateTime),
                                     new SqlParameter("@type",SqlDbType.VarChar,100),
                                     new SqlParameter("@sendCode",SqlDbType.VarChar,200),
                                   new SqlParameter("@price",SqlDbType.Float,8)
                                  };
                // Values go in the same order as the parameter array, so a column added above must
                // be added at the same index here.
                parameters[0].Value = stateEntity.state;
                parameters[1].Value = stateEntity.createDate;
                parameters[2].Value = stateEntity.userID;
                parameters[3].Value = stateEntity.gameID;
                parameters[4].Value = stateEntity.gameUser;
                parameters[5].Value = stateEntity.orderNo;
                parameters[6].Value = stateEntity.orderDate;
                parameters[7].Value = stateEntity.type;
                parameters[8].Value = stateEntity.sendCode;
                parameters[9].Value = stateEntity.price;

                return DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            else
            {
                // An empty order number skips the existence check, so any number of rows with an
                // empty orderNo can be added.
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into YbState(");
                strSql.Append("state,createDate,userID,gameID,gameUser,orderNo,orderDate,type,sendCode,price)");
                strSql.Append(" values (");
                strSql.Append("@state,@createDate,@userID,@gameID,@gameUser,@orderNo,@orderDate,@type,@sendCode,@price)");
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] parameters = {
					                             new SqlParameter("@state",SqlDbType.Int,4),
					                             new SqlParameter("@createDate",SqlDbType.DateTime),
					                             new SqlParameter("@userID",SqlDbType.Int,4),
					                             new SqlParameter("@gameID",SqlDbType.Int,4),
					                             new SqlParameter("@gameUser",SqlDbType.VarChar,200),
					                             new SqlParameter("@orderNo",SqlDbType.VarChar,200),
					                             new SqlParameter("@orderDate",SqlDbType.DateTime),
					                             new SqlParameter("@type",SqlDbType.VarChar,100),
					                             new SqlParameter("@sendCode",SqlDbType.VarChar,200),
                                               new SqlParameter("@price",SqlDbType.Float,8)
                                              };
                parameters[0].Value = stateEntity.state;
                parameters[1].Value = stateEntity.createDate;
                parameters[2].Value = stateEntity.userID;
                parameters[3].Value = stateEntity.gameID;
                parameters[4].Value = stateEntity.gameUser;
                parameters[5].Value = stateEntity.orderNo;
                parameters[6].Value = stateEntity.orderDate;
                parameters[7].Value = stateEntity.type;
                parameters[8].Value = stateEntity.sendCode;
                parameters[9].Value = stateEntity.price;


                return DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
        }
        /// <summary>
        /// 更新充值状态
        /// </summary>
        /// <param name="stateEntity"></param>
        /// <returns></returns>
        public static int UpdateState(YbStateModel stateEntity)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets state to 1 on every row with the given orderNo; an empty orderNo matches each
            // row inserted without one.
            strSql.Append("update YbState set ");
            strSql.Append("state=1");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = {
					new SqlParameter("@orderNo", stateEntity.orderNo)
	};

            return DAL.ExecuteNonQuery(strSql.ToString(), parameters);
        }
    }
}
