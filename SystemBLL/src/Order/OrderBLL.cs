/*
 * Reads, totals and updates rows of the orders table, and in places the users, agent, games and
 * tixian tables, through static methods that each build one SQL statement and run it via
 * SystemDAL.DAL or SqlHelper. Filters come from an OrderModel whose fields act as switches: 0 for
 * ids, empty text for strings, -1 for state-like fields, and 88 for status in GetOrderList. A
 * filter is added only when its field differs from that value. Results come back as DataSets, a
 * filled OrderModel, totals parsed into float, decimal or string, or affected-row counts. The
 * methods share no state, so they can be called in any order.
 */
using System.Data; // Datatable等在此空间下
using System;
using SystemModel.Order;
using SystemDAL;
using System.Text;
using System.Data.SqlClient;
namespace SystemBLL.Order
{
    /// <summary>
    /// Holds no fields, and every method shown is static, so calls share nothing beyond the
    /// database reached through SystemDAL.
    /// </summary>
    public class OrderBLL
    {
        /// <summary>
        /// Asks DAL.Exists about a select of ids for orders with this orderNo whose clientstate is
        /// 0 or equal to the empty string, and returns its answer; the orderNo is bound as a
        /// parameter.
        /// </summary>
        public static bool CheckClientStatus(string orderNo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from orders");
            strSql.Append(" where orderNo=@orderNo and (clientstate=0 or clientstate='') ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return SystemDAL.DAL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Same pattern as CheckClientStatus but on the status column, looking for a row with this
        /// orderNo whose status is 0 or -1; the boolean is whatever DAL.Exists reports for that
        /// select.
        /// </summary>
        public static bool CheckStatus(string orderNo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from orders");
            strSql.Append(" where orderNo=@orderNo and (status=0 or status=-1) ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return SystemDAL.DAL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Bulk delete of orders rows with the model's status whose createDate is earlier than
        /// orderEntity.createDate; the row count from DAL.ExecuteNonQuery is returned.
        /// </summary>
        public static int DeleteData(OrderModel orderEntity)
        {
            int Number;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from orders ");
                strSql.Append(" where ");
                if (orderEntity.status == 0 || orderEntity.status == 3)
                {
                    // createDate enters the text through DateTime's default ToString inside
                    // quotes, so the server has to be able to parse the current culture's date
                    // text; status goes in as a bare number.
                    strSql.AppendFormat(" createDate<'{0}' and status={1} ",
                       orderEntity.createDate, orderEntity.status);
                }
                else if (orderEntity.status == 1)
                {
                    strSql.AppendFormat(" createDate<'{0}' and status={1} ",
                       orderEntity.createDate, orderEntity.status);
                }
                else
                {
                    strSql.AppendFormat(" createDate<'{0}' and status={1} ",
                       orderEntity.createDate, orderEntity.status);
                }
                // The trailing 1=1 does not narrow the rows; it only closes the expression after
                // the status term.
                strSql.Append(" and 1=1 ");
                Number = DAL.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception e) { throw e; }
            return Number;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string orderNo)
        {
            // Existence check on orderNo alone, with no status or state condition; DAL.Exists
            // turns the select of ids into the boolean.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from orders");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return SystemDAL.DAL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到代理对账信息
        /// </summary>
        /// <param name="orderEntity"></param>
        /// <returns></returns>
        public static DataSet GetAgentOrderInfo(OrderModel orderEntity)
        {
            // Produces a single row of three totals over status 1 orders in a date window,
            // optionally for one agent. Because the query aggregates without GROUP BY it yields
            // one row even when nothing matches, and isnull turns those NULL sums into 0.
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append(" select  isnull(sum(price),0)as price,isnull(sum(userPrice),0)as userPrice,isnull(sum(agentPrice),0)as agentPrice  ");
                // Joins run orders to users by userID, then to agent by users.parentID. Because
                // the WHERE tests a.status, rows without an order cannot pass, so only real orders
                // reach the sums.
                strSql.Append(" from  orders a right join users b on a.userID=b.id right join agent c on b.parentID = c.id  where ");
                // agentID 0 drops the agent filter. Every optional term ends in 'and', which is
                // why the chain is finished with 1=1 further down.
                if (orderEntity.agentID != 0)
                {
                    strSql.AppendFormat(" c.id={0} and ",
                      orderEntity.agentID);
                }

                strSql.AppendFormat(" a.status=1 and ");

                // Without dates the window runs from a fixed early start through today; a
                // non-empty dateBegin or dateEnd replaces that end.
                string startdt = "2000-01-01";
                string enddt = DateTime.Now.ToString("yyyy-MM-dd");

                if (orderEntity.dateBegin != "")
                {
                    startdt = orderEntity.dateBegin;
                }
                if (orderEntity.dateEnd != "")
                {
                    enddt = orderEntity.dateEnd;
                }
                // The server appends the times to the bound day strings. A dateEnd of D becomes 'D
                // 23:59:59', and between includes both ends, so the whole last day is counted.
                strSql.Append(" a.createDate between @startDate+' 0:0:00' and @endDate+' 23:59:59' and ");
                strSql.Append(" 1=1 ");
                // A null dateBegin or dateEnd passes the != "" test and overwrites the default
                // with null, so ?? turns it into empty text before binding.
                SqlParameter[] parameters = {
                    new SqlParameter("@startDate", startdt ?? ""),
                    new SqlParameter("@endDate", enddt ?? "")};
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception e) { throw e; }
            return ds;
        }


        /// <summary>
        /// 得到代理结算信息
        /// </summary>
        /// <param name="orderEntity"></param>
        /// <returns></returns>
        public static DataSet GetAgentOrderSettlement(OrderModel orderEntity)
        {
            // Lists one agent's orders that still have agentstate 0, with the model's status and
            // created before today, newest id first.
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append(" select  a.id,userName,orderNo,a.state,agentstate,status,price,description,userPrice,agentPrice,sysPrice,type,sendCode,a.createDate ");
                strSql.Append(" from  orders a right join users b on a.userID=b.id right join agent c on b.parentID = c.id  where ");
                // The agent is taken from orderEntity.userID and compared with agent.id; 0 removes
                // the agent filter and lists such orders for all agents.
                if (orderEntity.userID != 0)
                {
                    strSql.AppendFormat(" c.id={0} and ",
                      orderEntity.userID);
                }
                // createDate must be earlier than today's date text, that is before today's
                // midnight, so orders from today are left out.
                strSql.AppendFormat(" a.createDate<'{0}' and ", DateTime.Now.ToString("yyyy-MM-dd"));
                // status is concatenated into the text as a number taken from the model.
                strSql.Append(" a.agentstate=0" + " and a.status=" + orderEntity.status + " and ");
                strSql.Append(" 1=1 order by a.id desc ");
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }

            catch (Exception e) { throw e; }
            return ds;

        }


        /// <summary>
        /// 代理待结算金额
        /// </summary>
        /// <param name="orderEntity"></param>
        /// <returns></returns>
        public static DataSet GetAgentSettlementMoney(OrderModel orderEntity)
        {
            // Returns one row with two CASE-split sums: agentPrice over status 1 rows and
            // userPrice over status 2 rows, both limited to agentState 0 and the model's status.
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // The WHERE also fixes status, so only one column can be non-zero. For example,
                // status=1 sums agentPrice and leaves userPrice as a sum of zeros. With no
                // matching rows both columns are NULL, as no isnull is applied.
                strSql.Append("select sum(case status when 1 then agentPrice else 0 end)as agentPrice,sum(case status when 2 then userPrice else 0 end)as userPrice ");
                strSql.Append(" from  orders a right join users b on a.userID=b.id right join agent c on b.parentID = c.id where ");
                // The before-today limit is added only together with the agent filter, so userID 0
                // drops both the agent and the date condition.
                if (orderEntity.userID != 0)
                {
                    strSql.AppendFormat(" c.id={0} and  a.createDate<'{1}' and",
                      orderEntity.userID,System.DateTime.Now.ToString("yyyy-MM-dd"));
                }
                // When the agent branch ran, this term completes its trailing 'and'; otherwise the
                // WHERE starts directly with status.
                strSql.AppendFormat(" status={0} and agentState=0 ", orderEntity.status);
               ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception e) { throw e; }
            return ds;

        }

        /// <summary>
        /// Returns only the orderNo values of status 1 orders for one user and game inside a
        /// createDate window, oldest first. userID and gameID are always formatted in, so 0 matches
        /// only rows whose id is 0.
        /// </summary>
        public static DataSet GetBfList(OrderModel orderEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.AppendFormat(" select orderNo from orders where status=1 and  ");
                strSql.AppendFormat("  userID={0} and gameID={1} and ",
                     orderEntity.userID,orderEntity.gameID);
                // dateBegin and dateEnd are bound with no time added, so a bare end day stops at
                // that day's midnight; a null value is sent as empty text.
                strSql.Append("   createDate between @dateBegin and @dateEnd");
                strSql.AppendFormat("  order by createDate  ");
                SqlParameter[] parameters = {
                    new SqlParameter("@dateBegin", orderEntity.dateBegin ?? ""),
                    new SqlParameter("@dateEnd", orderEntity.dateEnd ?? "")};
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception e) { throw e; }
            return ds;
        }


        /// <summary>
        /// 查询相应时间段的商户金额
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static DataSet GetBusinessIncomeForTime(string strWhere)
        {
            // Builds an hourly table: a literal set of 24 rows '00' to '23' is left joined to
            // per-hour sums of status 1 orders, so hours without orders still appear, with 0 from
            // isnull.
            StringBuilder sql = new StringBuilder();
            sql.Append("  SELECT a.时间,ISNULL(convert(decimal(18,2),订单金额),0) 订单金额 ");
            sql.Append(" ,ISNULL(convert(decimal(18,2) ,商户金额),0) 商户金额");
            sql.Append(" FROM (SELECT '00' as 时间 union select '01' ");
            sql.Append(" union select '02' union select '03' union select '04' ");
            sql.Append(" union select '05'  UNION SELECT '06' union select '07' ");
            sql.Append(" union select '08' union select '09' union select '10' ");
            sql.Append(" union select '11'   UNION SELECT '12' union select '13' ");
            sql.Append(" union select '14'union select '15'union select '16'union ");
            sql.Append(" select '17'  UNION SELECT '18'union select '19'union select '20'");
            sql.Append(" union select '21'union select '22'union select '23') a  ");
            // CONVERT style 024 renders the time as hh:mi:ss, and char(2) keeps the hour digits,
            // so 14:35:10 becomes '14', which matches the literal set.
            sql.Append(" LEFT JOIN  ( select CONVERT(char(2),createDate,024)时间, ");
            sql.Append(" sum(price) 订单金额, convert(decimal(18,2) ,  SUM(userPrice))商户金额");
            // strWhere is inserted as raw SQL after AND inside the grouped query, so callers pass
            // a complete condition on orders columns; null or empty adds nothing.
            sql.AppendFormat(" FROM orders where status = 1 {0} ", string.IsNullOrEmpty(strWhere) ? "" : " AND " + strWhere);
            // The inner query also groups by userid, so an hour with orders from two users yields
            // two rows for that hour after the join.
            sql.Append(" GROUP BY CONVERT(char(2),createDate,024),userid)  b  on a.时间 = b.时间  order by a.时间   ");
            return DAL.ExecuteDataSet(sql.ToString());
        }


        /// <summary>
        /// 商户报表
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static DataSet GetBusinessTimeSatistics(int userID, int year, int month)
        {
            // Runs the BusinessTimeSatistics stored procedure with the user, the year, the month
            // and a comma-separated list of that month's day numbers.
            StringBuilder sql = new StringBuilder();
            int daysSum = HowMonthDay(year, month);
            // For a 30-day month the loop writes '1,2,...,30,', and TrimEnd removes the last
            // comma; the day count comes from HowMonthDay.
            for (int i = 1; i <= daysSum; i++)
            {
                sql.AppendFormat("{0},", i);
            }
            SqlParameter[] parameters = {
					new SqlParameter("@userID", SqlDbType.Int, 4),
                    new SqlParameter("@year", SqlDbType.Int, 4),
					new SqlParameter("@month", SqlDbType.Int, 4),
					new SqlParameter("@MaxDay", SqlDbType.VarChar,2000)};
            parameters[0].Value = userID;
            parameters[1].Value = year;
            parameters[2].Value = month;
            parameters[3].Value = sql.ToString().TrimEnd(',');
            return DAL.RunProcedure("BusinessTimeSatistics", parameters);
        }

        /// <summary>
        /// Counts a user's status 1 orders whose clientstate is 0 or NULL and returns the count as
        /// text; the "0" branch covers a scalar that renders as empty text.
        /// </summary>
        public static string GetChengGongWeiFaOrder(int userID)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(*) from orders ");
            sb.Append(" where userID=@userID and status=1 and ( clientstate=0  or  clientstate is null ) ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object count = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(count.ToString()))
            {
                return "0";
            }
            else
                return count.ToString();
        }


        /// <summary>
        /// Counts orders whose status is not 0, plus an optional raw SQL condition in strWhere
        /// joined with AND; a null scalar from DAL.GetSingle yields 0.
        /// </summary>
        public static int GetCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("SELECT COUNT(*) FROM orders WHERE status !=0 {0}", string.IsNullOrEmpty(strWhere) ? "" : " AND " + strWhere);
            object count = DAL.GetSingle(strSql.ToString());
            return count == null ? 0 : Convert.ToInt32(count);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static OrderModel GetModel(string orderNo)
        {
            // Loads the first orders row with this orderNo into a new OrderModel, or returns null
            // when there is none. The query runs through SqlHelper.ExecuteDataset rather than DAL,
            // with orderNo typed as VarChar(50).
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 id,userID,gameID,gameUser,qq,orderNo,state,agentstate,status,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,createDate,sendPass,errmsg,totoalprice from orders ");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = {new SqlParameter("@orderNo", SqlDbType.VarChar,50)};
            parameters[0].Value = orderNo;
            // The model is created before the query, and only fields whose column has a value are
            // set, so the others keep OrderModel's own defaults.
            OrderModel orderEntity = new OrderModel();
            DataSet ds = SystemDAL.SqlHelper.ExecuteDataset(CommandType.Text, strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each column is copied only when its text is non-empty. A database NULL arrives
                // as DBNull, whose ToString is empty, so it is skipped. Numbers and dates are
                // parsed back from their text with int, decimal and DateTime Parse.
                if (ds.Tables[0].Rows[0]["id"] != null && ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    orderEntity.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userID"] != null && ds.Tables[0].Rows[0]["userID"].ToString() != "")
                {
                    orderEntity.userID = int.Parse(ds.Tables[0].Rows[0]["userID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["gameID"] != null && ds.Tables[0].Rows[0]["gameID"].ToString() != "")
                {
                    orderEntity.gameID = int.Parse(ds.Tables[0].Rows[0]["gameID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["gameUser"] != null && ds.Tables[0].Rows[0]["gameUser"].ToString() != "")
                {
                    orderEntity.gameUser = ds.Tables[0].Rows[0]["gameUser"].ToString();
                }
                if (ds.Tables[0].Rows[0]["qq"] != null && ds.Tables[0].Rows[0]["qq"].ToString() != "")
                {
                    orderEntity.qq = ds.Tables[0].Rows[0]["qq"].ToString();
                }
                if (ds.Tables[0].Rows[0]["orderNo"] != null && ds.Tables[0].Rows[0]["orderNo"].ToString() != "")
                {
                    orderEntity.orderNo = ds.Tables[0].Rows[0]["orderNo"].ToString();
                }
                if (ds.Tables[0].Rows[0]["state"] != null && ds.Tables[0].Rows[0]["state"].ToString() != "")
                {
                    orderEntity.state = int.Parse(ds.Tables[0].Rows[0]["state"].ToString());
                }
                if (ds.Tables[0].Rows[0]["status"] != null && ds.Tables[0].Rows[0]["status"].ToString() != "")
                {
                    orderEntity.status = int.Parse(ds.Tables[0].Rows[0]["status"].ToString());
                }
                if (ds.Tables[0].Rows[0]["price"] != null && ds.Tables[0].Rows[0]["price"].ToString() != "")
                {
                    orderEntity.price = decimal.Parse(ds.Tables[0].Rows[0]["price"].ToString());
                }
                // totoalprice is tested only for empty text; as with the other columns, a NULL is
                // skipped and any value is parsed as decimal.
                if (ds.Tables[0].Rows[0]["totoalprice"].ToString() != "")
                {
                    orderEntity.totoalprice = decimal.Parse(ds.Tables[0].Rows[0]["totoalprice"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ybCount"] != null && ds.Tables[0].Rows[0]["ybCount"].ToString() != "")
                {
                    orderEntity.ybCount = int.Parse(ds.Tables[0].Rows[0]["ybCount"].ToString());
                }

                if (ds.Tables[0].Rows[0]["description"] != null && ds.Tables[0].Rows[0]["description"].ToString() != "")
                {
                    orderEntity.description = ds.Tables[0].Rows[0]["description"].ToString();
                }
                if (ds.Tables[0].Rows[0]["userPrice"] != null && ds.Tables[0].Rows[0]["userPrice"].ToString() != "")
                {
                    orderEntity.userPrice = decimal.Parse(ds.Tables[0].Rows[0]["userPrice"].ToString());
                }
                if (ds.Tables[0].Rows[0]["agentPrice"] != null && ds.Tables[0].Rows[0]["agentPrice"].ToString() != "")
                {
                    orderEntity.agentPrice = decimal.Parse(ds.Tables[0].Rows[0]["agentPrice"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sysPrice"] != null && ds.Tables[0].Rows[0]["sysPrice"].ToString() != "")
                {
                    orderEntity.sysPrice = decimal.Parse(ds.Tables[0].Rows[0]["sysPrice"].ToString());
                }
                if (ds.Tables[0].Rows[0]["type"] != null && ds.Tables[0].Rows[0]["type"].ToString() != "")
                {
                    orderEntity.type = ds.Tables[0].Rows[0]["type"].ToString();
                }
                if (ds.Tables[0].Rows[0]["sendCode"] != null && ds.Tables[0].Rows[0]["sendCode"].ToString() != "")
                {
                    orderEntity.sendCode = ds.Tables[0].Rows[0]["sendCode"].ToString();
                }
                if (ds.Tables[0].Rows[0]["createDate"] != null && ds.Tables[0].Rows[0]["createDate"].ToString() != "")
                {
                    // createDate makes a round trip through text, so DateTime.Parse has to read
                    // the format produced under the same culture.
                    orderEntity.createDate = DateTime.Parse(ds.Tables[0].Rows[0]["createDate"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sendPass"] != null && ds.Tables[0].Rows[0]["sendPass"].ToString() != "")
                {
                    orderEntity.sendPass = ds.Tables[0].Rows[0]["sendPass"].ToString();
                }
                if (ds.Tables[0].Rows[0]["errmsg"] != null && ds.Tables[0].Rows[0]["errmsg"].ToString() != "")
                {
                    orderEntity.errmsg = ds.Tables[0].Rows[0]["errmsg"].ToString();
                }
                return orderEntity;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到架构状态
        /// </summary>
        public static int GetOrderAgentState(string orderNo)
        {
            // Reads agentstate for the orderNo and converts it to int through the scalar's string
            // form, so the value must render as an integer.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select agentstate from orders");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return Convert.ToInt32(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
        }

        /// <summary>
        /// 得到充值订单表
        /// </summary>
        public static DataSet GetOrderList(OrderModel orderEntity)
        {
            // Returns distinct order rows matching every filter the model switches on, newest id
            // first. Text filters are bound as parameters.
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select distinct a.id,userName,gameName,gameUser,orderNo,a.state,agentstate,clientstate,status,a.qq,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,a.createDate  ");
                // users is inner joined, so orders whose userID has no users row drop out; games
                // is left joined, so a missing game only leaves gameName NULL.
                strSql.Append(" FROM orders a inner join users b  on a.userID = b.id left join games c on a.gameID=c.id  where ");
                // Values that turn a filter off: 0 for userID, agentID and gameID; empty text for
                // userName, gameUser, orderNo and sendCode; "0" or empty for type.
                if (orderEntity.userID != 0)
                {
                    strSql.Append(" a.userID=@userID and ");
                }
                if (orderEntity.userName != "")
                {
                    strSql.Append(" b.userName=@userName and  ");
                }
                if (orderEntity.agentID != 0)
                {
                    strSql.Append(" b.parentID=@parentID and ");
                }
                if (orderEntity.gameID != 0)
                {
                    strSql.Append(" a.gameID=@gameID and ");
                }
                if (orderEntity.type != "0" && orderEntity.type != "")
                {
                    strSql.Append(" a.type=@type and ");
                }
                if (orderEntity.gameUser != "")
                {
                    strSql.Append(" a.gameUser=@gameUser and ");
                }
                if (orderEntity.orderNo != "")
                {
                    strSql.Append(" orderNo=@orderNo and ");
                }
    
                // Without dates the window is today alone: from today's midnight up to, but not
                // including, tomorrow's.
                string startdt = DateTime.Now.ToString("yyyy-MM-dd");
                string enddt = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                if (!string.IsNullOrEmpty(orderEntity.dateBegin))
                {
                    startdt = orderEntity.dateBegin;
                }
                // The end day is moved one day forward and compared with <, so a dateEnd of D
                // covers all of D up to midnight of D+1. The moved value is bound as
                // DateTime.ToString text, which the server must parse.
                if (!string.IsNullOrEmpty(orderEntity.dateEnd))
                {

                    DateTime EndDate = Convert.ToDateTime(orderEntity.dateEnd);
                    EndDate = EndDate.AddDays(1);

                    enddt = EndDate.ToString();
                }
                strSql.Append("a.createDate>=@startTime and a.createDate<@endTime and ");

                // status 88 disables the status filter; any other value, 0 included, is matched
                // exactly.
                if (orderEntity.status != 88)
                {
                    strSql.Append(" a.status=@status and ");
                }
                if (orderEntity.sendCode != "")
                {
                    strSql.Append(" sendCode=@sendCode and ");
                }
                // groupid holds comma-wrapped ids. For group 5 the pattern is '%,5,%', which
                // matches ',3,5,9,' but not ',15,'. groupID -1 disables the filter.
                if (orderEntity.groupID != -1)
                {
                    strSql.Append(" c.groupid like '%,'+cast(@groupID as varchar(20))+',%' and ");
                }

                strSql.Append(" 1=1 order by a.id desc ");
                SqlParameter[] parameters =  {
					new SqlParameter("@userID", orderEntity.userID),
					new SqlParameter("@userName", orderEntity.userName),
                    new SqlParameter("@parentID",orderEntity.agentID),
					new SqlParameter("@gametype", orderEntity.gameType),
					new SqlParameter("@gameID", orderEntity.gameID),
                    //新增查询条件
                    new SqlParameter("@type", orderEntity.type),
                    new SqlParameter("@gameUser", orderEntity.gameUser),
                    new SqlParameter("@orderNo", orderEntity.orderNo),
                    new SqlParameter("@startDate", orderEntity.dateBegin),
                    new SqlParameter("@endDate", orderEntity.dateEnd),
					new SqlParameter("@status", orderEntity.status),
					new SqlParameter("@state", orderEntity.state),
                    new SqlParameter("@sendCode",orderEntity.sendCode),
                    new SqlParameter("@groupID",orderEntity.groupID),
                    new SqlParameter("@startTime", startdt),
                    new SqlParameter("@endTime", enddt)	};

                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception e) { throw e; }
            return ds;
        }

        //得到各个状态订单比例
        public static DataSet GetOrderPayScale(string strWhere)
        {
            
            // Counts status 1 orders per type, one row per distinct type; strWhere is raw SQL
            // applied inside the derived table before grouping.
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT type ,count(1) count  FROM");
            sb.Append(" (SELECT * FROM orders");
            sb.AppendFormat(" WHERE status=1 {0} ) ", string.IsNullOrEmpty(strWhere) ? "" : " AND " + strWhere);
            sb.Append("a GROUP BY type");
            
            return DAL.ExecuteDataSet(sb.ToString());
        }

        /// <summary>
        /// 得到订单金额
        /// </summary>
        public static float GetOrderPrice(string orderNo)
        {
            // Returns the order's Price by parsing the scalar's text into float, so the stored
            // value passes through float precision.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Price from orders");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
        }
        //订单充值撤销金额统计
        public static float GetOrdersAgentKcMoneyList(OrderModel orderEntity)
        {
            // Sums Price of status 2 orders under the shared optional filters and a date window.
            // The scalar is parsed from text, and any exception, including float.Parse on empty
            // text, is turned into 0.
            StringBuilder sb = new StringBuilder();
            // users is the left side, so users without orders appear with NULL order columns; the
            // status term removes them, since NULL never equals 2.
            sb.Append("select sum(Price) daymoney from  users a left join  orders b on a.id=b.userID  where ");
            sb.Append(" status=2  and ");
            if (orderEntity.gameType != -1)
            {
                sb.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                sb.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                sb.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }

            // type "0" and empty both mean any type. Text filters are bound as parameters, while
            // gameID and userID are formatted straight into the text.
            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                sb.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                sb.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                sb.Append(" orderNo=@orderNo and ");
            }
            // Dates default to a fixed early start through today; a non-empty value from the model
            // replaces that end as given.
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (orderEntity.dateEnd != "")
            {
                enddt = orderEntity.dateEnd;
            }
            // The server widens each day string to its first and last second, so between includes
            // both days in full.
            sb.Append(" createDate between @startDate+' 0:0:00' and @endDate+' 23:59:59' and ");
            if (orderEntity.userName != "")
            {
                sb.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                sb.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            sb.Append(" 1=1 ");
            // Null strings are sent as empty text. The array is added in full, including names the
            // built text does not use.
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(sb.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }
        //订单充值撤销金额统计
        public static float GetOrdersAgentKCPriceList(OrderModel orderEntity)
        {

            // Same filters as GetOrdersAgentKcMoneyList, summing userPrice of status 2 orders.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(userPrice) daymoney from  users a left join  orders b on a.id=b.userID  where ");
            strSql.Append(" status=2 and ");
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                strSql.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }

            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                strSql.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                strSql.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (orderEntity.dateEnd != "")
            {
                enddt = orderEntity.dateEnd;
            }
            // This window starts at 0:0:01, one second after midnight, so an order stamped exactly
            // at midnight of the start day falls outside it.
            strSql.Append(" createDate between @startDate+' 0:0:01' and @endDate+' 23:59:59' and ");
            if (orderEntity.userName != "")
            {
                strSql.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            // A return of 0 can mean a zero sum, no matching rows or a failed query, because the
            // bare catch returns 0 in each case.
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }
        //订单充值金额统计
        public static float GetOrdersAgentPriceList(OrderModel orderEntity)
        {

            // Sums agentPrice of status 1 orders under the shared filters and the window that
            // starts one second after midnight.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(agentPrice) daymoney from  users a left join  orders b on a.id=b.userID  where ");
            strSql.Append(" status=1 and ");
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                strSql.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }

            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                strSql.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                strSql.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (orderEntity.dateEnd != "")
            {
                enddt = orderEntity.dateEnd;
            }
            strSql.Append(" createDate between @startDate+' 0:0:01' and @endDate+' 23:59:59' and ");
            if (orderEntity.userName != "")
            {
                strSql.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }
        //当日充值统计
        public static float GetOrdersCountMoney(OrderModel orderEntity)
        {
            // Sums Price of status 1, state 0 orders created on the server's current day.
            // datediff(day, createDate, getdate())=0 holds for any time since today's midnight.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(Price) daymoney from orders where ");
            strSql.Append(" status=1 and datediff(day,createDate,getdate())=0 and state=0 and ");
            // userID 0 totals over all users.
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString()).ToString());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 得到结算信息
        /// </summary>
        /// <param name="orderEntity"></param>
        /// <returns></returns>
        public static DataSet GetOrderSettlement(OrderModel orderEntity)
        {
            // Lists the orders of one user, or of all users when userID is 0, that are state 0 and
            // status 1 and were created before today's midnight, newest id first.
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select a.id,userName,gameName,gameUser,orderNo,a.state,agentstate,status,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,a.createDate  ");
                strSql.Append(" FROM orders a inner join users b  on a.userID = b.id left join games c on a.gameID=c.id where ");
                if (orderEntity.userID != 0)
                {
                    strSql.AppendFormat(" a.userID={0} and ",
                      orderEntity.userID);
                }
                strSql.AppendFormat(" a.createDate<'{0}' and ", DateTime.Now.ToString("yyyy-MM-dd"));
                strSql.Append(" a.state=0" + " and a.status=1 and ");
                strSql.Append(" 1=1 order by a.id desc ");
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception e) { throw e; }
            return ds;

        }

        //订单充值金额统计
        public static float GetOrdersMoney(OrderModel orderEntity)
        {
            // Same current-day filter as GetOrdersCountMoney, but sums userPrice.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(userPrice) daymoney from orders where ");
            strSql.Append(" status=1 and datediff(day,createDate,getdate())=0 and state=0 and ");
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString()).ToString());
            }
            catch
            {
                return 0;
            }
        }
        //订单户类型充值金额统计
        public static float GetOrdersMoneyList(OrderModel orderEntity)
        {
            // Sums userPrice of status 1 orders over users, orders and games, with an optional
            // groupID filter and a half-open date window.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(userPrice) daymoney from users a left join  orders b on a.id=b.userID  left join games c on b.gameID=c.ID where ");
            strSql.Append(" status=1 and  ");
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                strSql.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }
            // The group id is formatted between commas: 7 becomes like '%,7,%', matching a groupID
            // list such as ',2,7,'.
            if (orderEntity.groupID != -1)
            {
                strSql.AppendFormat(" groupID like '%,{0},%' and ", orderEntity.groupID);
            }
            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                strSql.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                strSql.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            // A dateBegin replaces the default start and is bound without a time, so the window
            // opens at that day's midnight.
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            // The end day is moved one day forward and compared with <, so the last day counts in
            // full. Without a dateEnd the bound is today's midnight, so today's orders are not
            // counted.
            if (!string.IsNullOrEmpty(orderEntity.dateEnd))
            {

                DateTime EndDate = Convert.ToDateTime(orderEntity.dateEnd);
                EndDate = EndDate.AddDays(1);

                enddt = EndDate.ToString();
            }
            strSql.Append("b.createDate>=@startDate and b.createDate<@endDate and ");
            if (orderEntity.userName != "")
            {
                strSql.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" b.userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }
        //订单充值金额统计
        public static float GetOrdersPriceList(OrderModel orderEntity)
        {

            // Same structure as GetOrdersMoneyList, summing Price of status 1 orders.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(Price) daymoney from  users a left join  orders b on a.id=b.userID left join games c on b.gameID=c.ID where ");
            strSql.Append(" status=1 and ");
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                strSql.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }
            if (orderEntity.groupID != -1)
            {
                strSql.AppendFormat(" groupID like '%,{0},%' and ", orderEntity.groupID);
            }

            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                strSql.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                strSql.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (!string.IsNullOrEmpty(orderEntity.dateEnd))
            {

                DateTime EndDate = Convert.ToDateTime(orderEntity.dateEnd);
                EndDate = EndDate.AddDays(1);

                enddt = EndDate.ToString();
            }
            strSql.Append("b.createDate>=@startDate and b.createDate<@endDate and ");
            if (orderEntity.userName != "")
            {
                strSql.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" b.userID={0} and ", orderEntity.userID);
            }

            strSql.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }

        //订单充值撤销金额统计
        public static float GetOrdersSysKCMoneyList(OrderModel orderEntity)
        {
            // Sums Price of status 3 orders under the shared filters and the window that starts
            // one second after midnight.
            StringBuilder sb = new StringBuilder();
            sb.Append("select sum(Price) daymoney from  users a left join  orders b on a.id=b.userID  where ");
            sb.Append(" status=3 and ");
            if (orderEntity.gameType != -1)
            {
                sb.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                sb.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                sb.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }

            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                sb.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                sb.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                sb.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (orderEntity.dateEnd != "")
            {
                enddt = orderEntity.dateEnd;
            }
            sb.Append(" createDate between @startDate+' 0:0:01' and @endDate+' 23:59:59' and ");
            if (orderEntity.userName != "")
            {
                sb.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                sb.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            sb.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(sb.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }
        //订单充值撤销金额统计
        public static float GetOrdersSysKCPriceList(OrderModel orderEntity)
        {

            // Status 3 counterpart summing userPrice, with the same filters and window.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(userPrice) daymoney from  users a left join  orders b on a.id=b.userID  where ");
            strSql.Append(" status=3 and ");
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                strSql.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }

            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                strSql.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                strSql.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (orderEntity.dateEnd != "")
            {
                enddt = orderEntity.dateEnd;
            }
            strSql.Append(" createDate between @startDate+' 0:0:01' and @endDate+' 23:59:59' and ");
            if (orderEntity.userName != "")
            {
                strSql.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }

        //得到订单结算状态
        public static int GetOrderState(string orderNo)
        {
            // Returns the order's state column as int, read through the scalar's text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select state from orders");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return Convert.ToInt32(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
        }


        /// <summary>
        /// 得到订单状态
        /// </summary>
        public static int GetOrderStatus(string orderNo)
        {
            // Returns the order's status column as int, the same way as GetOrderState.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select status from orders");
            strSql.Append(" where orderNo=@orderNo ");
            SqlParameter[] parameters = { 
                  new SqlParameter("@orderNo", orderNo) };
            return Convert.ToInt32(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
        }


        /// <summary>
        /// 查询时间段
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static DataSet GetOrderstSatistics(string where)
        {
            // Hourly report over status 1 orders: totals of price, userPrice, agentPrice and
            // sysPrice per hour, converted to decimal(18,2), with 0 for hours that have no orders.
            StringBuilder so = new StringBuilder();
            so.Append(" SELECT a.时间,ISNULL(convert(decimal(18,2),订单金额),0) 订单金额 ,ISNULL(convert(decimal(18,2) ,商户金额),0) 商户金额,ISNULL(convert(decimal(18,2) ,代理金额),0) 代理金额,ISNULL(convert(decimal(18,2) ,平台利润),0) 平台利润");
            so.Append(" FROM (SELECT '00' as 时间 union select '01' union select '02' union select '03' union select '04' union select '05' ");
            so.Append(" UNION SELECT '06' union select '07' union select '08' union select '09' union select '10' union select '11'  ");
            so.Append(" UNION SELECT '12' union select '13' union select '14'union select '15'union select '16'union select '17' ");
            so.Append(" UNION SELECT '18'union select '19'union select '20'union select '21'union select '22'union select '23') a ");
            so.Append(" LEFT JOIN  ( select CONVERT(char(2),createDate,024)时间, sum(price) 订单金额, convert(decimal(18,2) , ");
            so.Append(" SUM(userPrice))商户金额, convert(decimal(18,2) ,sum(agentPrice)) 代理金额,convert(decimal(18,2), sum(sysPrice)) 平台利润 ");
            so.Append(" FROM orders ");
            so.AppendFormat(" where status=1 {0}  ", string.IsNullOrEmpty(where) ? "" : " AND " + where);
            // Grouping is by hour only, so each of the 24 hours appears exactly once;
            // GetBusinessIncomeForTime also groups by user.
            so.Append(" GROUP BY CONVERT(char(2),createDate,024)) b  on a.时间 = b.时间  order by a.时间   ");
            return DAL.ExecuteDataSet(so.ToString());

        }

        /// <summary>
        /// 用户待结算
        /// </summary>
        /// <param name="orderEntity"></param>
        /// <returns></returns>
        public static object GetSettlementMoney(OrderModel orderEntity)
        {
            // Returns the raw scalar: total userPrice of state 0, status 1 orders created before
            // today, for one user or, with userID 0, for all. isnull yields 0 instead of NULL when
            // nothing matches.
            object settlementMoney;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select isnull(sum(userPrice),0)as userPrice from  orders where state=0 and status=1 and ");
                if (orderEntity.userID != 0)
                {
                    strSql.AppendFormat(" userID={0} and ",
                      orderEntity.userID);
                }
                strSql.AppendFormat(" createDate<'{0}' and ", DateTime.Now.ToString("yyyy-MM-dd"));
                strSql.Append(" 1=1  ");
                settlementMoney = DAL.ExecuteScalar(strSql.ToString());
            }
            catch (Exception e) { throw e; }
            return settlementMoney;

        }

        //订单平台利润统计
        public static float GetSysPriceList(OrderModel orderEntity)
        {
            // Sums sysPrice of status 1 orders under the shared filters and the window that starts
            // one second after midnight; errors become 0.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(sysPrice) daymoney from  users a left join  orders b on a.id=b.userID  where ");
            strSql.Append(" status=1 and ");
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameType != -1)
            {
                strSql.AppendFormat(" gametype={0} and ", orderEntity.gameType);
            }
            if (orderEntity.gameID != 0)
            {
                strSql.AppendFormat(" gameID={0} and ", orderEntity.gameID);
            }

            if (orderEntity.type != "0" && orderEntity.type != "")
            {
                strSql.Append(" type=@type and ");
            }
            if (orderEntity.gameUser != "")
            {
                strSql.Append(" gameUser=@gameUser and ");
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            string startdt = "2000-01-01";
            string enddt = DateTime.Now.ToString("yyyy-MM-dd");
            if (orderEntity.dateBegin != "")
            {
                startdt = orderEntity.dateBegin;
            }
            if (orderEntity.dateEnd != "")
            {
                enddt = orderEntity.dateEnd;
            }
            strSql.Append(" createDate between @startDate+' 0:0:01' and @endDate+' 23:59:59' and ");
            if (orderEntity.userName != "")
            {
                strSql.Append(" userName=@userName and ");
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            strSql.Append(" 1=1 ");
            SqlParameter[] parameters = {
                new SqlParameter("@type", orderEntity.type ?? ""),
                new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                new SqlParameter("@startDate", startdt ?? ""),
                new SqlParameter("@endDate", enddt ?? ""),
                new SqlParameter("@userName", orderEntity.userName ?? "")};
            try
            {
                return float.Parse(SystemDAL.DAL.ExecuteScalar(strSql.ToString(), parameters).ToString());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 月统计
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static DataSet GetTimeSatistics(int year, int month)
        {
            // Builds the day list the same way as GetBusinessTimeSatistics and passes it to the
            // TimeSatistics procedure, with no user parameter.
            StringBuilder sql = new StringBuilder();
            int daysSum = HowMonthDay(year, month);
            for (int i = 1; i <= daysSum; i++)
            {
                sql.AppendFormat("{0},", i);
            }
            SqlParameter[] parameters = {
					new SqlParameter("@year", SqlDbType.Int, 4),
					new SqlParameter("@month", SqlDbType.Int, 4),
					new SqlParameter("@MaxDay", SqlDbType.VarChar,2000)};
            parameters[0].Value = year;
            parameters[1].Value = month;
            parameters[2].Value = sql.ToString().TrimEnd(',');
            return DAL.RunProcedure("TimeSatistics", parameters);
        }


        /// <summary>
        /// 获取提现中的金额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetTixianZhongMoney(int userID)
        {
            // Sums money over the user's tixian rows with ischeck 0 and returns it as text, or "0"
            // when the scalar renders as empty text, as a DBNull sum does.
            StringBuilder sb = new StringBuilder();
            sb.Append("select sum(money) as userPrice from tixian ");
            sb.Append(" where userID=@userID and ischeck=0 ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(money.ToString()))
            {
                return "0";
            }
            else
                return money.ToString();
        }


        /// <summary>
        /// 当日收入金额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetTodayIncomeMmoney(int userID)
        {
            // Sums today's userPrice for the user's status 1 orders, from the local midnight
            // string up to the server's current time.
            StringBuilder sb = new StringBuilder();
            // ToShortDateString follows the current culture, so the server must parse that format.
            // The test is strictly greater, which leaves out an order stamped exactly at midnight.
            string timenow = DateTime.Now.ToShortDateString() + " 00:00:00";
            sb.Append("select sum(userPrice) as userPrice from orders ");
            // The midnight bound is concatenated into the text as a quoted literal, while userID
            // stays a parameter.
            sb.Append(" where userID=@userID and createDate <getdate() and createDate >'" + timenow + "' and status=1  ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(money.ToString()))
            {
                return "0";
            }
            else
                return money.ToString();
        }


        /// <summary>
        /// 当日充值金额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetTodayRechangeMoney(int userID)
        {
            // Same window as GetTodayIncomeMmoney, summing price instead of userPrice.
            StringBuilder sb = new StringBuilder();
            string timenow = DateTime.Now.ToShortDateString() + " 00:00:00";
            sb.Append("select sum(price) as price from orders ");
            sb.Append(" where userID=@userID and createDate<getdate() and createDate>'" + timenow + "' and status=1 ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(money.ToString()))
            {
                return "0";
            }
            else
                return money.ToString();
        }

        /// <summary>
        /// 得到订单列表
        /// </summary>
        public static DataSet GetTop20OrderList(OrderModel orderEntity)
        {
            // Returns the 20 newest orders by id, optionally for one user (userID not 0) and one
            // status (status not -1).
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 20 a.id,userName,gameName,gameUser,orderNo,a.state,agentstate,clientstate,status,a.qq,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,a.createDate  ");
            strSql.Append(" FROM orders a inner join users b  on a.userID = b.id left join games c on a.gameID=c.id  where ");
            if (orderEntity.userID != 0)
            {
                strSql.Append(" a.userID=@userID and ");
            }
            // Here -1 turns the status filter off, while GetOrderList uses 88 for that.
            if (orderEntity.status != -1)
            {
                strSql.Append(" a.status=@status and ");
            }
            strSql.Append(" 1=1 order by a.id desc ");

            SqlParameter[] parameters =  {
					new SqlParameter("@userID", orderEntity.userID),
					new SqlParameter("@status", orderEntity.status)};

            return DAL.ExecuteDataSet(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 昨日收入金额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetYestodayIncomeMmoney(int userID)
        {
            // Sums yesterday's userPrice for the user. Both bounds are strict, so rows stamped
            // exactly 00:00:00, or 23:59:59 and later, fall outside.
            StringBuilder sb = new StringBuilder();
            string timenow1 = (DateTime.Now.AddDays(-1)).ToShortDateString() + " 00:00:00";
            string timenow2 = (DateTime.Now.AddDays(-1)).ToShortDateString() + " 23:59:59";
            sb.Append("select sum(userPrice) as userPrice from orders ");
            sb.Append(" where userID=@userID and createDate >'" + timenow1 + "' and createDate <'" + timenow2 + "' and status=1 ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(money.ToString()))
            {
                return "0";
            }
            else
                return money.ToString();
        }


        /// <summary>
        /// 昨日充值金额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetYestodayRechangeMoney(int userID)
        {
            // Yesterday's counterpart of GetTodayRechangeMoney, summing price with the same strict
            // bounds as GetYestodayIncomeMmoney.
            StringBuilder sb = new StringBuilder();
            string timenow1 = (DateTime.Now.AddDays(-1)).ToShortDateString() + " 00:00:00";
            string timenow2 = (DateTime.Now.AddDays(-1)).ToShortDateString() + " 23:59:59";
            sb.Append("select sum(price) as price from orders ");
            sb.Append(" where userID=@userID and createDate>'" + timenow1 + "' and createDate<'" + timenow2 + "' and status=1  ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(money.ToString()))
            {
                return "0";
            }
            else
                return money.ToString();
        }


        /// <summary>
        /// 得到可用余额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetZhangHuKeYongYuE(int userID)
        {
            // Sums userPrice of the user's status 1, state 0 orders and returns the text, or "0"
            // when it renders as empty.
            StringBuilder sb = new StringBuilder();
            sb.Append("select sum(userPrice) as userPrice from orders ");
            sb.Append(" where userID=@userID and status=1 and state=0 ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            if (string.IsNullOrEmpty(money.ToString()))
            {
                return "0";
            }
            else
                return money.ToString();
        }


        /// <summary>
        /// 得到余额
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static string GetZhangHuYuE(int userID)
        {
            // Starts from the same unsettled userPrice sum as GetZhangHuKeYongYuE, adds the user's
            // tixian total with ischeck 0, and returns the decimal result as text.
            StringBuilder sb = new StringBuilder();
            sb.Append("select sum(userPrice) as userPrice from orders ");
            sb.Append(" where userID=@userID and status=1 and state=0 ");
            SqlParameter[] sp ={
                  new SqlParameter("@userID",userID)
              };
            object money = SystemDAL.DAL.ExecuteScalar(sb.ToString(), sp);
            decimal moneryall = 0;
            decimal monerytx = 0;
            // TryParse leaves 0 when the text is empty or not a number. For example, 120.50 from
            // orders with no tixian rows gives "120.50", and with 30 from tixian it gives
            // "150.50".
            decimal.TryParse(money.ToString(), out moneryall);

            StringBuilder sbt = new StringBuilder();
            sbt.Append("select sum(money) as userPrice from tixian ");
            sbt.Append(" where userID=@userID and ischeck=0 ");
            SqlParameter[] spt ={
                  new SqlParameter("@userID",userID)
              };
            // The second query binds userID through its own array, because a SqlParameter cannot
            // sit in two parameter collections at once.
            decimal.TryParse(SystemDAL.DAL.ExecuteScalar(sbt.ToString(), spt).ToString(), out monerytx);

            decimal moneryky = moneryall + monerytx;
            return moneryky.ToString();
        }

        /// <summary>
        /// 返回有几天
        /// </summary>
        /// <param name="y"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public static int HowMonthDay(int y, int m)
        {
            // Counts the days in month m of year y as the span from its first day to the first day
            // of the following month.
            int nextMonth, nextYear;
            // December rolls over to month 1 of y+1, so m=12 gives 31, and February of a leap year
            // gives 29. An m outside 1 to 12 makes the 'y-m-1' text fail in Convert.ToDateTime.
            if (m < 12)
            {
                nextMonth = m + 1;
                nextYear = y;
            }
            else
            {
                nextMonth = 1;
                nextYear = y + 1;
            }
            DateTime firstDay = Convert.ToDateTime(y + "-" + m + "-1");
            // The difference of the two first days is a TimeSpan whose Days is the month length;
            // for m=3 the span to the first of month 4 is 31.
            TimeSpan sp = Convert.ToDateTime(nextYear + "-" + nextMonth + "-1") - firstDay;
            return sp.Days;
        }

        /// <summary>
        /// 插入订单记录
        /// </summary>
        public static int InsertData(OrderModel orderEntity)
        {
            // Inserts one orders row from the model, all values bound as parameters, and returns
            // whatever DAL.ExecuteNonQuery gives back.
            int Number;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into orders(");
                strSql.Append("userID,gameID,gameUser,orderNo,state,agentstate,status,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,createDate,qq,sendPass,totoalprice,clientstate)");
                strSql.Append(" values (");
                strSql.Append("@userID,@gameID,@gameUser,@orderNo,@state,@agentstate,@status,@price,@ybCount,@description,@userPrice,@agentPrice,@sysPrice,@type,@sendCode,@createDate,@qq,@sendPass,@totoalprice,@clientstate)");
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] parameters = {
					new SqlParameter("@userID", orderEntity.userID),
					new SqlParameter("@gameID",orderEntity.gameID),
					new SqlParameter("@gameUser", orderEntity.gameUser),
					new SqlParameter("@orderNo", orderEntity.orderNo),
					new SqlParameter("@state", orderEntity.state),
					new SqlParameter("@agentstate", orderEntity.agentState),
					new SqlParameter("@status", orderEntity.status),
					new SqlParameter("@price", orderEntity.price),	
					new SqlParameter("@ybCount", orderEntity.ybCount),	
					new SqlParameter("@description", orderEntity.description),
                    new SqlParameter("@userPrice",orderEntity.userPrice),
					new SqlParameter("@agentPrice", orderEntity.agentPrice),
					new SqlParameter("@sysPrice", orderEntity.sysPrice),
					new SqlParameter("@type", orderEntity.type),
					new SqlParameter("@sendCode", orderEntity.sendCode),
					new SqlParameter("@createDate", orderEntity.createDate),
                    new SqlParameter("@qq", orderEntity.qq),
                    new SqlParameter("@sendPass", orderEntity.sendPass),
                    new SqlParameter("@totoalprice",orderEntity.totoalprice),
                    new SqlParameter("@clientstate",orderEntity.clientstate)
                    };
                Number = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception e) { throw e; }
            return Number;
        }
        //订单结算操作
        public static int OrderAgentSettlement(OrderModel orderEntity)
        {
            // Sets agentState on one agent's orders, using orderEntity.userID as the agent id.
            // Only orders created before today with agentstate 0 and the model's status are
            // changed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update orders set ");
            // A real agentState is required, as it is the only item in the SET list.
            if (orderEntity.agentState != -1)
            {
                strSql.AppendFormat("  agentState={0}", orderEntity.agentState);
            }

            // The subquery walks from orders through users to agent, as the agent reports above
            // do, to pick the ids to update.
            strSql.Append(" where id in(");
            strSql.Append(" select a.id from  orders a right join users b on a.userID=b.id right join agent c on b.parentID = c.id ");
            strSql.AppendFormat(" where  c.id={0} and  a.createDate<'{1}' and ", orderEntity.userID, DateTime.Now.ToString("yyyy-MM-dd"));
            strSql.AppendFormat(" a.agentstate=0  and   status={0})", orderEntity.status);
            return DAL.ExecuteNonQuery(strSql.ToString());
        }

        //订单结算操作
        public static int OrderSettlement(OrderModel orderEntity)
        {
            // Settles status 1 orders created before today for one user, or for all users when
            // userID is 0, writing the given state and/or agentState.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update orders set ");
            if (orderEntity.state != -1)
            {
                strSql.AppendFormat("  state={0} ", orderEntity.state);
            }
            if (orderEntity.agentState != -1)
            {
                // A comma goes in only when state was written first: state=1, agentState=2 gives
                // 'state=1 , agentState=2', while state=-1 gives 'agentState=2' alone. At least
                // one of the two must be set for the SET list to be valid.
                strSql.AppendFormat(orderEntity.state != -1 ? " , agentState={0}" : "  agentState={0}", orderEntity.agentState);
            }
            strSql.Append(" where ");
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            // createDate must be earlier than today's yyyy-MM-dd text, so only orders from
            // previous days are touched.
            strSql.Append(" status=1 and CreateDate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "' ");
            return DAL.ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// 得到订单列表
        /// </summary>
        public static DataSet SearchOrders(OrderModel orderEntity)
        {
            // Searches orders from the past seven days through the end of today, excluding status
            // 2, with optional exact gameUser, orderNo and sendCode, newest id first; agent
            // columns come from a left join on users.parentID.
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("select distinct a.id,userName,gameName,gameUser,orderNo,a.state,agentstate,status,a.qq,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,agentName,d.Name,a.createDate  ");
                strSql.Append(" FROM orders a inner join users b  on a.userID = b.id left join games c on a.gameID=c.id left join agent d on b.parentID=d.id  where ");

                if (orderEntity.gameUser != "")
                {
                    strSql.Append(" a.gameUser=@gameUser and ");
                }
                if (orderEntity.orderNo != "")
                {
                    strSql.Append(" orderNo=@orderNo and ");
                }

                // The window opens seven days back at midnight and closes today at 23:59:59, both
                // inclusive.
                strSql.AppendFormat(" a.createDate between '{0} 0:0:00' and '{1} 23:59:59' and ",System.DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd") ,System.DateTime.Now.ToString("yyyy-MM-dd")  );
                // The status is formatted from a string constant, giving a.status!=2.
                strSql.AppendFormat(" a.status!={0} and ","2");

                if (orderEntity.sendCode != "")
                {
                    strSql.Append(" sendCode=@sendCode and ");
                }
                strSql.Append(" 1=1 order by a.id desc ");
                SqlParameter[] parameters = {
                    new SqlParameter("@gameUser", orderEntity.gameUser ?? ""),
                    new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                    new SqlParameter("@sendCode", orderEntity.sendCode ?? "")};
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception e) { throw e; }
            return ds;
        }
        /// <summary>
        /// Like SearchOrders but without the date or status limits; only orderNo and sendCode
        /// narrow the rows, and with both empty every order that has a users row is returned.
        /// </summary>
        public static DataSet SearchOrders1(OrderModel orderEntity)
        {
            DataSet ds;
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("select distinct a.id,userName,gameName,gameUser,orderNo,a.state,agentstate,status,a.qq,price,ybCount,description,userPrice,agentPrice,sysPrice,type,sendCode,agentName,d.Name,a.createDate  ");
                strSql.Append(" FROM orders a inner join users b  on a.userID = b.id left join games c on a.gameID=c.id left join agent d on b.parentID=d.id  where ");

                if (orderEntity.orderNo != "")
                {
                    strSql.Append(" orderNo=@orderNo and ");
                }

                if (orderEntity.sendCode != "")
                {
                    strSql.Append(" sendCode=@sendCode and ");
                }
                strSql.Append(" 1=1 order by a.id desc ");
                SqlParameter[] parameters = {
                    new SqlParameter("@orderNo", orderEntity.orderNo ?? ""),
                    new SqlParameter("@sendCode", orderEntity.sendCode ?? "")};
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception e) { throw e; }
            return ds;
        }
  
        //未支付金额
        public static int UpdateAgentNotPay(OrderModel orderEntity)
        {
            // Adds price to notPay of the agent row whose id is orderEntity.userID, and returns
            // the affected-row count.
            int Number;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update agent set ");
                // price enters through its decimal ToString form, so 12.50 gives
                // 'notPay=notPay+12.50'.
                strSql.AppendFormat(" notPay=notPay+{0} ",
                    orderEntity.price);
                strSql.AppendFormat("  where id={0}",
                   orderEntity.userID);

                Number = DAL.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception e) { throw e; }
            return Number;
        }
        //待支付
        public static int UpdateAgentPay(OrderModel orderEntity)
        {
            // Moves price from notPay to pay on the agent row whose id is orderEntity.userID.
            int Number;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update agent set ");
                strSql.AppendFormat(" pay=pay+{0},notPay=notPay-{0}  ",
                    orderEntity.price);
                strSql.AppendFormat("  where id={0}",
                   orderEntity.userID);

                // With a price of -5 the text would read 'notPay--5', and -- starts a SQL comment
                // that would hide the where clause. Replacing it with + gives 'notPay+5', the same
                // arithmetic, while 'pay=pay+-5' is left as it is.
                Number = DAL.ExecuteNonQuery(strSql.ToString().Replace("--", "+"));
            }
            catch (Exception e) { throw e; }
            return Number;
        }

        //待支付更新 未支付
        public static int UpdateNotPay(OrderModel orderEntity)
        {
            // Users-table version of UpdateAgentNotPay: adds price to notPay of the user whose id
            // is orderEntity.userID.
            int Number;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update users set ");
                strSql.AppendFormat(" notPay=notPay+{0} ",
                    orderEntity.price);
                strSql.AppendFormat("  where id={0}",
                   orderEntity.userID);


                Number = DAL.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception e) { throw e; }
            return Number;
        }

        /// <summary>
        /// Sets clientstate on every row with this orderNo, with both values bound as parameters,
        /// and returns the count reported by SqlHelper rather than DAL.
        /// </summary>
        public static int updateOrderClientState(string orderNo, int state)
        {
            string sql = "update orders set clientstate=@state where orderNo=@orderNo";

            CommandType cmdType = CommandType.Text;
            string cmdText = sql;
            SqlParameter[] cmdParms = { new SqlParameter("@state", state), new SqlParameter("@orderNo", orderNo) };

            return SqlHelper.ExecuteNonQuery(cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 用户订单生效
        /// </summary>
        /// <returns></returns>
        public static bool UpdateOrderState(int userID)
        {
            // Sets state to 1 on all of the user's state 0 orders and reports whether any row
            // changed; a repeat call with nothing left returns false.
            StringBuilder sb = new StringBuilder();
            sb.Append("update orders set state=1 ");
            sb.Append(" where userID=@userID and state=0 ");
            SqlParameter[] parameters ={
                  new SqlParameter("@userID",userID)
              };
            int rows = DAL.ExecuteNonQuery(sb.ToString(), parameters);
            return rows > 0;
        }


        /// <summary>
        /// 更改订单状态
        /// </summary>
        public static int UpdateOrderState(OrderModel orderEntity)
        {
            // Updates status, state and agentState of chosen orders. A value of -1 leaves that
            // column out, and id, userID and orderNo select the rows, where 0 or empty skips a
            // selector.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update orders set ");
            if (orderEntity.status != -1)
            {
                strSql.AppendFormat(" status={0} ", orderEntity.status);
            }
            if (orderEntity.state != -1)
            {
                // Commas depend on what was written before: status=1, state=-1, agentState=0 gives
                // 'status=1 , agentState=0'.
                strSql.AppendFormat(orderEntity.status != -1 ? " , state={0} " : " state={0} ", orderEntity.state);
            }
            if (orderEntity.agentState != -1)
            {
                strSql.AppendFormat(orderEntity.status != -1 || orderEntity.state != -1 ? " , agentState={0}" : " agentState={0}", orderEntity.agentState);
            }
            strSql.Append(" where ");
            if (orderEntity.id != 0)
            {
                strSql.AppendFormat(" id={0} and ", orderEntity.id);
            }
            if (orderEntity.userID != 0)
            {
                strSql.AppendFormat(" userID={0} and ", orderEntity.userID);
            }
            if (orderEntity.orderNo != "")
            {
                strSql.Append(" orderNo=@orderNo and ");
            }
            // With no id, userID or orderNo the method returns 0 before running anything, so the
            // update never runs without a row selector; the text built so far is discarded.
            if (orderEntity.id == 0 && orderEntity.userID == 0 && orderEntity.orderNo == "")
            {
                return 0;
            }
            strSql.Append(" 1=1 ");
            // @orderNo is bound even when its term was not added, with null sent as empty text.
            SqlParameter[] parameters = {
                new SqlParameter("@orderNo", orderEntity.orderNo ?? "")};
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters);
        }


        //待支付更新 用户
        public static int UpdatePay(OrderModel orderEntity)
        {
            // Users-table version of UpdateAgentPay: moves price from notPay to pay for the user
            // whose id is orderEntity.userID.
            int Number;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update users set ");
                strSql.AppendFormat(" pay=pay+{0},notPay=notPay-{0}  ",
                    orderEntity.price);
                strSql.AppendFormat("  where id={0}",
                   orderEntity.userID);

                // Same rewrite of -- into + as in UpdateAgentPay, for a negative price.
                Number = DAL.ExecuteNonQuery(strSql.ToString().Replace("--", "+"));
            }
            catch (Exception e) { throw e; }
            return Number;
        }


    }
}
