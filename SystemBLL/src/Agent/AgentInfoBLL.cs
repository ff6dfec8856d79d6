/*
 * Runs the SQL for agent accounts: create, update, delete, look up and log in, plus reports on
 * agent prices, commissions, member counts and income. Each public static method builds one SQL
 * string, passes it to SystemDAL.DAL, and returns the resulting DataSet, row count or flag. Most
 * lookups are driven by fields of an AgentInfoModel. Optional filters use a zero id or an empty
 * name or date to mean "no filter". The methods share no state, so they can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using SystemModel.Agent;
namespace SystemBLL.Agent
{
    public class AgentInfoBLL
    {
        /// <summary>
        /// 删除代理用户
        /// </summary>
        public static int DeleteData(AgentInfoModel agentEntity)
        {
            // Deletes only from the agent table, matched by id. The result is the affected-row
            // count, so 0 means no agent had that id. Users whose parentId points at this agent
            // are left as they are.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from agent where id=@id");

            SqlParameter[] parameters ={
					new SqlParameter("@id", agentEntity.id)
			};

            int rows = 0;
            try
            {
                rows = SystemDAL.DAL.ExecuteNonQuery(strSql.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return rows;
        }
        /// <summary>
        /// 是否已经存在该记录
        /// </summary>
        public static bool Exists(AgentInfoModel agentEntity)
        {

            try
            {
                // Matches on agentName alone, so two agents with different ids but the same name
                // count as a duplicate.
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select id from agent ");
                strSql.Append(" where agentName=@agentName ");
                SqlParameter[] parameters = { new SqlParameter("@agentName", agentEntity.agentName) };
                return SystemDAL.DAL.Exists(strSql.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }

        }
        /// <summary>
        /// 获取代理设置的价格
        /// </summary>
        public static DataSet GetAgentPrice(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // The left join keeps every paylist row; b.percentage is null wherever this agent
                // has no agentTicheng row for that paylist id (matched through the type column).
                sb.Append("select  id,pname,cost,agentPercentage,b.percentage  from paylist a left join ");
                sb.Append(" (select agentID,type,percentage from agentTicheng where ");
                // The agent id is formatted straight into the text here rather than bound as a
                // parameter.
                sb.AppendFormat(" agentID={0}) ", agentEntity.id);
                // In SQL, AND binds tighter than OR, so this reads as parent!='' OR id=6 OR (id=7
                // AND parent is not null).
                sb.Append(" b on a.id=b.type where (parent!='' or id=6 or id=7 and parent is not null ) order by id ");
                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }

        public static DataSet GetAgentPriceList(AgentInfoModel agentEntity)
        {

            StringBuilder sb = new StringBuilder();
            // The agent's own agentTicheng percentage wins; when it is missing, the paylist
            // default is used. Example: if paylist row 3 has agentpercentage 80 and the agent has
            // no row for type 3, the column shows 80.
            sb.Append("select a.id,pname,moneyList,(case when b.percentage is null then a.agentpercentage else b.percentage end)as agentpercentage ");
            // Unlike GetAgentPrice, every paylist row is returned with no parent filter, sorted by
            // the sort column from highest to lowest.
            sb.Append("from  paylist a left join (select agentID,type,percentage from agentTicheng where agentID=@agentID) b on a.id=b.type  order by sort desc  ");

            SqlParameter[] parameters = { new SqlParameter("@agentID", agentEntity.id) };
            return SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters);


        }

        /// <summary>
        /// 获取代理商的提成比例数据
        /// </summary>
        public static DataSet GetAgentTicheng(AgentTichengModel agenttichengEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // Only agentTicheng columns are selected, but because of the right join each
                // matching row is repeated once for every user whose parentId equals agentID. With
                // no such users it appears once.
                sb.Append("select b.id,agentID,type,percentage from users a right join agentTicheng b on a.parentId =b.agentID where b.agentID=" + agenttichengEntity.agentID + " and b.type=" + agenttichengEntity.type + "");
                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }

        /// <summary>
        /// 代理商代理的会员数
        /// </summary>
        public static DataSet GetAgentUserCount()
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();

                // count(b.id) counts only matched users, so an agent with no members is still
                // listed, with countUser 0. Agents with the most members come first.
                sb.Append("select a.id,agentName,a.Name,count(b.id)as countUser ");
                sb.Append(" from agent a left join users b on a.id=b.parentID ");
                sb.Append(" group by a.id,agentName,a.Name order by countUser desc ");

                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
        /// <summary>
        /// 代理商每天合计的收入
        /// </summary>
        public static DataSet GetDayCountAgent(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // Style 120 formats the date as yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only
                // the yyyy-mm-dd part, so all orders of one calendar day fall into one group.
                // Status 1 orders add agentPrice to CountAgentPrice and status 2 orders add
                // userPrice to deductPrice.
                sb.Append("select parentId,CONVERT(varchar(10) , createDate, 120 )as CountDate,sum(case status when 1 then agentPrice else 0 end)as CountAgentPrice,sum(case status when 2 then userPrice else 0 end)as deductPrice from ");
                sb.Append(" orders a right join users b on a.userID=b.ID right join agent c on b.parentId=c.id ");
                // An id of 0 skips the filter and returns daily totals for every agent.
                if (agentEntity.id != 0)
                {
                    sb.AppendFormat(" where parentId={0}", agentEntity.id);
                }
                sb.Append(" group by parentid,CONVERT(varchar(10) , createdate, 120 )  order by countDate desc ");

                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }

        /// <summary>
        /// 获取代理用户信息
        /// </summary>
        public static DataSet GetList(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                sb.Append("select id,agentName,Name,password,idCard,email,qq,tel,postCode,address,listIP,listTime,regTime,money,pay,notPay,bankType,bankUser,bankCard,bankAddress ");
                // Each optional filter ends in "and", and the closing "1=1" below gives the last
                // "and" a right-hand side. The same pattern, with a zero id or empty name skipping
                // the filter, recurs in the methods below.
                sb.Append(" FROM agent where");
                if (agentEntity.id != 0)
                {
                    sb.AppendFormat(" id={0} and ", agentEntity.id);
                }
                // A null agentName is not equal to "", so it still adds the name filter and binds
                // an empty string.
                if (agentEntity.agentName != "")
                {
                    sb.Append(" agentName=@agentName and ");
                    parameters.Add(new SqlParameter("@agentName", agentEntity.agentName ?? ""));
                }
                sb.Append(" 1=1 order by id desc ");

                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters.ToArray());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }

        /// <summary>
        /// 获取代理用户的详细情况,当日的募资情况
        /// </summary>
        public static DataSet GetMoneyInfo(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();

                // isnull turns a missing pay or notPay into 0. Status 1 sums agentPrice and status
                // 2 sums userPrice, as in GetDayCountAgent.
                sb.Append(" select c.id,agentName,isnull(c.pay,0)as pay,isnull(c.notPay,0)as notPay, sum(case status when 1 then agentPrice else 0 end)as agentPrice ,sum(case status when 2 then userPrice else 0 end)as userPrice from  ");
                // The date is today formatted as yyyy-MM-dd, which compares as midnight, so only
                // orders from before today count. agentState=0 and this date test sit in the ON
                // clause of the right join to agent, so an agent with no qualifying rows is still
                // listed, with null sums.
                sb.Append(" orders a right join users b on a.userID=b.id right join agent c on b.parentID = c.id  and agentState=0 and a.CreateDate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "' ");
                sb.Append("  where ");

                if (agentEntity.id != 0)
                {
                    sb.AppendFormat(" c.id={0} and ", agentEntity.id);
                }
                if (agentEntity.agentName != "")
                {
                    sb.Append(" agentName=@agentName and ");
                    parameters.Add(new SqlParameter("@agentName", agentEntity.agentName ?? ""));
                }
                sb.Append(" 1=1 group by c.id, agentName,c.pay,c.notPay order by agentPrice desc,pay desc,notPay desc ");

                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters.ToArray());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
        /// <summary>
        /// 获取代理的会员信息
        /// </summary>
        public static DataSet GetUserList(SystemModel.User.UserInfoModel userEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select id,userName,siteName,siteUrl, ");

                // The subquery counts the games rows owned by the same user id. The query returns
                // at most the one user with that id, not a list.
                sb.Append("(select count(*) from games where userID=@id)as gameCount,RegTime from users ");
                sb.Append(" where id=@id ");

                SqlParameter[] parameters = { new SqlParameter("@id", userEntity.id) };
                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
        /// <summary>
        /// 各会员接口收入统计
        /// </summary>
        public static DataSet GmIncomeStatistics(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                sb.Append("select userName,sum(price)as price,sum(userPrice)as userPrice,sum(agentPrice)as agentPrice from ");
                // Inner joins keep only agents that have members with orders, and only orders with
                // status 1 are summed.
                sb.Append("agent a inner join users b on a.id=b.parentID inner join orders c on b.id=c.userID where ");
                sb.AppendFormat(" c.status=1 and a.id={0} and ", agentEntity.id);
                // The agentName field of the model carries the member user name to filter on.
                if (agentEntity.agentName != "")
                {
                    sb.Append(" b.userName=@userName and ");
                    parameters.Add(new SqlParameter("@userName", agentEntity.agentName ?? ""));
                }
                // Appending ' 23:59:59' to the end date makes the range cover the whole last day.
                // Example: dateEnd "2020-05-31" becomes "2020-05-31 23:59:59".
                sb.Append(" createDate between @dateBegin and @dateEnd+' 23:59:59' and");
                // A null date binds as an empty string. An empty dateBegin or dateEnd is passed as
                // it is, with no default range.
                parameters.Add(new SqlParameter("@dateBegin", agentEntity.dateBegin ?? ""));
                parameters.Add(new SqlParameter("@dateEnd", agentEntity.dateEnd ?? ""));
                // Groups one row per member, sorted by total price from lowest to highest.
                sb.Append(" 1=1 GROUP BY userName order by price");

                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
        /// <summary>
        /// 添加代理用户
        /// </summary>
        public static int InsertData(AgentInfoModel agentEntity)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into agent(");
            strSql.Append("agentName,Name,password,idCard,email,qq,tel,postCode,address,listIP,listTime,regTime,money,pay,notPay,bankType,bankUser,bankCard,bankAddress)");
            strSql.Append(" values (");
            strSql.Append("@agentName,@Name,@password,@idCard,@email,@qq,@tel,@postCode,@address,@listIP,@listTime,@regTime,@money,@pay,@notPay,@bankType,@bankUser,@bankCard,@bankAddress)");
            // The parameter names below must match this column list one to one. Unlike most
            // methods here there is no try/catch, so any exception from SystemDAL.DAL reaches the
            // caller directly.
            strSql.Append(";select @@IDENTITY");

            SqlParameter[] parameters = {
					new SqlParameter("@agentName", agentEntity.agentName),
					new SqlParameter("@Name", agentEntity.Name),
					new SqlParameter("@password", agentEntity.password),
					new SqlParameter("@idCard", agentEntity.idCard),
					new SqlParameter("@email", agentEntity.email),
					new SqlParameter("@qq", agentEntity.qq),
					new SqlParameter("@tel", agentEntity.tel),
					new SqlParameter("@postCode", agentEntity.postCode),
					new SqlParameter("@address", agentEntity.address),
					new SqlParameter("@listIP", agentEntity.listIP),
					new SqlParameter("@listTime", agentEntity.listTime),
					new SqlParameter("@regTime", agentEntity.regTime),
					new SqlParameter("@money",agentEntity.money),
                    new SqlParameter("@pay",agentEntity.pay),
                    new SqlParameter("@notPay",agentEntity.notPay),
					new SqlParameter("@bankType", agentEntity.bankType),
					new SqlParameter("@bankUser", agentEntity.bankUser),
					new SqlParameter("@bankCard", agentEntity.bankCard),
					new SqlParameter("@bankAddress", agentEntity.bankAddress)
            };

            return SystemDAL.DAL.ExecuteNonQuery(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 接口统计
        /// </summary>
        public static DataSet InterfaceStatistics(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                // Counts and totals status 1 orders per type for this agent's members; the joins
                // and filters mirror GmIncomeStatistics.
                sb.Append("select type,count(C.id)as countOrder,sum(price)as price from ");
                sb.Append(" agent a inner join users b on a.id=b.parentID inner join orders c on b.id=c.userID where ");
                sb.AppendFormat(" c.status=1 and a.id={0} and ", agentEntity.id);
                if (agentEntity.agentName != "")
                {
                    sb.Append(" b.userName=@userName and ");
                    parameters.Add(new SqlParameter("@userName", agentEntity.agentName ?? ""));
                }
                // With no start date, the range begins at 2000-01-01. With no end date, it ends at
                // the end of today.
                string dateBegin = "2000-01-01";
                string dateEnd = DateTime.Now.ToString("yyyy-MM-dd");
                // A null dateBegin or dateEnd is also not equal to "", so it replaces the default
                // and then binds as an empty string below.
                if (agentEntity.dateBegin != "")
                {
                    dateBegin = agentEntity.dateBegin;
                }
                if (agentEntity.dateEnd != "")
                {
                    dateEnd = agentEntity.dateEnd;
                }
                sb.Append(" createDate between @dateBegin and @dateEnd+' 23:59:59' and");
                parameters.Add(new SqlParameter("@dateBegin", dateBegin ?? ""));
                parameters.Add(new SqlParameter("@dateEnd", dateEnd ?? ""));
                sb.Append(" 1=1 group by type");
                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
        /// <summary>
        /// 判断用户登陆
        /// </summary>
        public static DataSet Login(AgentInfoModel agentEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // Both name and password must match exactly, so an empty result table means the
                // login failed. Null inputs bind as empty strings.
                sb.Append("select id,agentName,Name,listIP,listTime from agent where ");
                sb.Append(" agentName=@agentName and password=@password ");
                SqlParameter[] parameters = {
                    new SqlParameter("@agentName", agentEntity.agentName ?? ""),
                    new SqlParameter("@password", agentEntity.password ?? "")
                };
                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
        /// <summary>
        /// 更新代理用户
        /// </summary>
        public static int UpdateData(AgentInfoModel agentEntity)
        {
            int ret = 0;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("update agent set ");
                sb.Append("Name=@Name,");
                // An empty password leaves the stored password unchanged. This clause sits between
                // comma-terminated fields, so the SET list stays valid either way.
                if (agentEntity.password != "")
                {
                    sb.Append("password=@password,");
                }
                sb.Append("idCard=@idCard,");
                sb.Append("email=@email,");
                sb.Append("qq=@qq,");
                sb.Append("tel=@tel,");
                sb.Append("postCode=@postCode,");
                sb.Append("address=@address,");
                sb.Append("bankType=@bankType,");
                sb.Append("bankUser=@bankUser,");
                sb.Append("bankCard=@bankCard,");
                // bankAddress is last and has no trailing comma, so any new field must be added
                // before it. agentName, listIP, listTime, regTime, money, pay and notPay are never
                // changed here.
                sb.Append("bankAddress=@bankAddress");
                sb.Append(" where id=@id ");

                // @password is always supplied; when its clause was left out above, the parameter
                // is simply not referenced.
                SqlParameter[] parameters ={
					new SqlParameter("@id", agentEntity.id),
					new SqlParameter("@Name", agentEntity.Name),
					new SqlParameter("@password",agentEntity.password),
					new SqlParameter("@idCard",agentEntity.idCard),
					new SqlParameter("@email",agentEntity.email),
					new SqlParameter("@qq",agentEntity.qq),
					new SqlParameter("@tel",agentEntity.tel),
					new SqlParameter("@postCode",agentEntity.postCode),
					new SqlParameter("@address",agentEntity.address),
					new SqlParameter("@bankType",agentEntity.bankType),
					new SqlParameter("@bankUser",agentEntity.bankUser),
					new SqlParameter("@bankCard",agentEntity.bankCard),
					new SqlParameter("@bankAddress",agentEntity.bankAddress)
			};

                ret = SystemDAL.DAL.ExecuteNonQuery(sb.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ret;


        }
        /// <summary>
        /// 更新代理用户登陆信息
        /// </summary>
        public static int UpdateListInfo(AgentInfoModel agentEntity)
        {
            int ret = 0;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("update agent set  ");
                sb.Append("listIp=@listIp , ");
                // listTime takes the database server's clock via getdate(), not the application's
                // time.
                sb.Append(" listTime=getdate() where ");
                // The row is found by name and password rather than id, so wrong credentials
                // update nothing and the method returns 0.
                sb.Append(" agentName=@agentName and password=@password ");
                SqlParameter[] parameters = {
                    new SqlParameter("@listIp", agentEntity.listIP ?? ""),
                    new SqlParameter("@agentName", agentEntity.agentName ?? ""),
                    new SqlParameter("@password", agentEntity.password ?? "")
                };
                ret = SystemDAL.DAL.ExecuteNonQuery(sb.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ret;
        }
        /// <summary>
        /// 更新密码
        /// </summary>
        public static int UpdatePass(AgentInfoModel agentEntity)
        {
            int ret = 0;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("update agent set ");
                sb.Append("password=@password ");
                // Sets the password of the agent with this id to the given value as it stands; 0
                // rows means no such id.
                sb.Append(" where id=@id ");

                SqlParameter[] parameters ={
					new SqlParameter("@id", agentEntity.id),
                    new SqlParameter("@password", agentEntity.password)
			};
                ret = SystemDAL.DAL.ExecuteNonQuery(sb.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ret;


        }
    }
}
