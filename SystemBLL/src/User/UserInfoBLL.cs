/*
 * Stores and reads user accounts in the users table, and reports order totals joined from orders,
 * agent, paylist and the commission tables. Every member is static and holds no fields, so calls
 * are independent and their order matters only through the rows they write. Each method builds its
 * SQL in text, binds most values as SqlParameter objects, and passes the batch to DAL or
 * SqlHelper. It returns a DataSet, an affected-row count, a bool or a filled UserInfoModel. Search
 * methods chain optional conditions that each end in "and", closed by a constant 1=1, and date
 * ranges default to 2000-01-01 through today.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using SystemDAL;
using SystemModel.User;

namespace SystemBLL.User
{
    /// <summary>
    /// Holds only static methods and no instance or static fields, so nothing needs constructing or
    /// initialising before a call, and no call leaves in-memory state behind for the next one.
    /// </summary>
    public class UserInfoBLL
    {
        /// <summary>
        /// The update has no WHERE clause, so it sets pay to 0 on every row of users, not only the
        /// row described by the argument. The method returns whatever DAL.ExecuteNonQuery reports
        /// for that single statement.
        /// </summary>
        public static int ClearPayMoney(UserInfoModel userEntity)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update users set pay=0 ");
            return DAL.ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Removes the single users row whose id equals userEntity.id, the only model field read
        /// here. Orders pointing at that id are left in place, and the right-joined statistics
        /// queries below keep counting them. The DAL result is returned unchanged.
        /// </summary>
        public static int DeleteUser(UserInfoModel userEntity)
        {
            int intResult = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from users where id=@id");
            try
            {
                SqlParameter[] parameters = new SqlParameter[]{
                        new SqlParameter("@id",userEntity.id)
                };
                intResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return intResult;
        }

        /// <summary>
        /// Writes only the boolean state column, keyed on id. Every other field of userEntity is
        /// ignored, so this changes an account's state without touching profile, bank or balance
        /// data.
        /// </summary>
        public static int EditUser(UserInfoModel userEntity)
        {
            int intResult = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update users set state=@state where id=@id");
            try
            {
                SqlParameter[] parameters = new SqlParameter[]{
                        new SqlParameter("@state",userEntity.state),
                        new SqlParameter("@id",userEntity.id)
                };
                intResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return intResult;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string userName)
        {
            // Tests for a row whose userName equals the argument exactly. The bool comes from
            // DAL.Exists on an id-only query, so no user columns are loaded. Whether letter case
            // matters depends on the column's collation, not on this code.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from users");
            strSql.Append(" where userName=@userName ");
            SqlParameter[] parameters = {
					new SqlParameter("@userName", userName)			};

            return DAL.Exists(strSql.ToString(), parameters);

        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int UserID, string key)
        {
            // True only when one row matches both the id and the secretkey together. A right id
            // with a wrong key, or the reverse, gives false. The key compared is the one generated
            // in InsertData or later set by updateUserKey.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from users");
            strSql.Append(" where id=@id and secretkey=@secretkey ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", UserID),
                    new SqlParameter("@secretkey", key)
            };

            return DAL.Exists(strSql.ToString(), parameters);

        }
        /// <summary>
        /// 是否是子代理的用户
        /// </summary>
        public static bool ExistsAgentUser(UserInfoModel userEntity)
        {
            // Confirms that the user userEntity.id has parentID equal to userEntity.parentId,
            // meaning it sits directly under that parent. Users further down a chain of parents
            // are not matched, because only the direct parentID column is compared.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from users");
            strSql.Append(" where id=@id and parentID=@parentID ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", userEntity.id),
                    new SqlParameter("@parentID", userEntity.parentId)
            };

            return DAL.Exists(strSql.ToString(), parameters);

        }


        /// <summary>
        /// 查询游戏账号充值情况统计
        /// </summary>
        public static DataSet GameUserStatistics(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                // Aggregates orders per gameUser with an order count and summed price. The right
                // join keeps every order row, so orders whose userID has no users row still count.
                // status=1 limits the totals to that one order status.
                strSql.Append("select gameUser,count(b.id)as countOrder,sum(price)as price from ");
                strSql.Append(" users a right join orders b on a.id=b.userID where status=1 and ");
                //开始结束时间
                string regDateFrom = "2000-01-01";
                // The default window runs from 2000-01-01 through today's date in yyyy-MM-dd form,
                // and a non-empty model value replaces each end. A null value also differs from ""
                // and so replaces the default; the ?? below then sends an empty string.
                string regDateTo = System.DateTime.Now.ToString("yyyy-MM-dd");
                if (userEntity.regDateFrom != "") { regDateFrom = userEntity.regDateFrom; }
                if (userEntity.regDateTo != "") { regDateTo = userEntity.regDateTo; }

                // The date strings are joined to time text inside SQL. With the defaults the range
                // is '2000-01-01 0:0:01' to today plus ' 23:59:59', so an order stamped exactly at
                // midnight on the first day, or after 23:59:59 on the last, falls outside.
                strSql.Append(" createDate between @regDateFrom+' 0:0:01' and @regDateTo+' 23:59:59' and ");
                parameters.Add(new SqlParameter("@regDateFrom", regDateFrom ?? ""));
                parameters.Add(new SqlParameter("@regDateTo", regDateTo ?? ""));
                //游戏账号
                if (userEntity.userName != "")
                {
                    // The userName field is compared here with the orders' gameUser column, not
                    // with users.userName, and only exact matches count. An empty userName skips
                    // the filter and returns every gameUser in the window.
                    strSql.Append("gameUser=@userName and ");
                    parameters.Add(new SqlParameter("@userName", userEntity.userName ?? ""));
                };
                // Each optional clause above ends in "and", so the constant 1=1 closes the chain
                // whatever was appended. Groups come back ordered by summed price, largest first.
                strSql.Append(" 1=1 group by gameUser order by price desc");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;

        }


        /// <summary>
        ///得到代理用户设置价格
        /// </summary>
        public static DataSet GetAgentUserSetPrice(UserInfoModel userEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Lists each paylist entry with an agent percentage. The CASE takes the
                // agentTicheng value for the user's parent when such a row exists, otherwise the
                // paylist default agentpercentage. c.percentage is the user's own ticheng value
                // and is null where none is set.
                strSql.Append("select a.id,pname,(case when b.percentage is null then a.agentpercentage else b.percentage end)as agentpercentage,c.percentage from ");
                // parentId and id are formatted into the subquery text as numbers, and those
                // subqueries filter before the joins. A user whose parentId is 0 therefore joins
                // only agentTicheng rows whose agentID is 0.
                strSql.AppendFormat(" paylist a left join (select agentID,type,percentage from agentTicheng where agentID={0}) b on a.id=b.type left join ", userEntity.parentId);
                strSql.AppendFormat(" (select userID,pID,percentage from ticheng where userID={0}) c on a.id=c.pID ", userEntity.id);
                // AND binds tighter than OR in SQL, so this reads parent!='' OR id=6 OR (id=7 AND
                // parent is not null). A row with id 6 is kept even when parent is null, while id
                // 7 needs a non-null parent.
                strSql.Append(" where (parent!='' or id=6 or id=7 and parent is not null )  order by sort desc ");
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw (ex);
            }

            return ds;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static UserInfoModel GetModel(int id)
        {
            // Reads through SqlHelper.ExecuteDataset rather than DAL, with the id bound as a
            // 4-byte int. top 1 limits the set to at most one row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 id,userName,password,name,idCard,gender,email,tel,postCode,address,siteName,siteUrl,qq_msn,bankType,bankUser,bankCard,bankAddress,problem,answer,removeMoney,state,money,pay,notPay,parentId,regTime,lastIP,lastTime,remark,mobile,card,gid,secretkey,duizhang,jiesuan,djemail,messageboard from users ");
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            UserInfoModel model = new UserInfoModel();
            DataSet ds = SqlHelper.ExecuteDataset(CommandType.Text, strSql.ToString(), parameters);
            // When no row exists the method returns null rather than an empty model, so callers
            // must check for null before reading fields.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A database null arrives as DBNull, whose ToString is empty, so the != "" test is
                // what skips null columns. A skipped column keeps the model's default value for
                // that field.
                if (ds.Tables[0].Rows[0]["id"] != null && ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userName"] != null && ds.Tables[0].Rows[0]["userName"].ToString() != "")
                {
                    model.userName = ds.Tables[0].Rows[0]["userName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["password"] != null && ds.Tables[0].Rows[0]["password"].ToString() != "")
                {
                    model.password = ds.Tables[0].Rows[0]["password"].ToString();
                }
                if (ds.Tables[0].Rows[0]["name"] != null && ds.Tables[0].Rows[0]["name"].ToString() != "")
                {
                    model.name = ds.Tables[0].Rows[0]["name"].ToString();
                }
                if (ds.Tables[0].Rows[0]["idCard"] != null && ds.Tables[0].Rows[0]["idCard"].ToString() != "")
                {
                    model.idCard = ds.Tables[0].Rows[0]["idCard"].ToString();
                }
                if (ds.Tables[0].Rows[0]["gender"] != null && ds.Tables[0].Rows[0]["gender"].ToString() != "")
                {
                    model.gender = ds.Tables[0].Rows[0]["gender"].ToString();
                }
                if (ds.Tables[0].Rows[0]["email"] != null && ds.Tables[0].Rows[0]["email"].ToString() != "")
                {
                    model.email = ds.Tables[0].Rows[0]["email"].ToString();
                }
                if (ds.Tables[0].Rows[0]["tel"] != null && ds.Tables[0].Rows[0]["tel"].ToString() != "")
                {
                    model.tel = ds.Tables[0].Rows[0]["tel"].ToString();
                }
                if (ds.Tables[0].Rows[0]["postCode"] != null && ds.Tables[0].Rows[0]["postCode"].ToString() != "")
                {
                    model.postCode = ds.Tables[0].Rows[0]["postCode"].ToString();
                }
                if (ds.Tables[0].Rows[0]["address"] != null && ds.Tables[0].Rows[0]["address"].ToString() != "")
                {
                    model.address = ds.Tables[0].Rows[0]["address"].ToString();
                }
                if (ds.Tables[0].Rows[0]["siteName"] != null && ds.Tables[0].Rows[0]["siteName"].ToString() != "")
                {
                    model.siteName = ds.Tables[0].Rows[0]["siteName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["siteUrl"] != null && ds.Tables[0].Rows[0]["siteUrl"].ToString() != "")
                {
                    model.siteUrl = ds.Tables[0].Rows[0]["siteUrl"].ToString();
                }
                if (ds.Tables[0].Rows[0]["qq_msn"] != null && ds.Tables[0].Rows[0]["qq_msn"].ToString() != "")
                {
                    model.qq_msn = ds.Tables[0].Rows[0]["qq_msn"].ToString();
                }
                if (ds.Tables[0].Rows[0]["bankType"] != null && ds.Tables[0].Rows[0]["bankType"].ToString() != "")
                {
                    model.bankType = ds.Tables[0].Rows[0]["bankType"].ToString();
                }
                if (ds.Tables[0].Rows[0]["bankUser"] != null && ds.Tables[0].Rows[0]["bankUser"].ToString() != "")
                {
                    model.bankUser = ds.Tables[0].Rows[0]["bankUser"].ToString();
                }
                if (ds.Tables[0].Rows[0]["bankCard"] != null && ds.Tables[0].Rows[0]["bankCard"].ToString() != "")
                {
                    model.bankCard = ds.Tables[0].Rows[0]["bankCard"].ToString();
                }
                if (ds.Tables[0].Rows[0]["bankAddress"] != null && ds.Tables[0].Rows[0]["bankAddress"].ToString() != "")
                {
                    model.bankAddress = ds.Tables[0].Rows[0]["bankAddress"].ToString();
                }
                if (ds.Tables[0].Rows[0]["problem"] != null && ds.Tables[0].Rows[0]["problem"].ToString() != "")
                {
                    model.problem = ds.Tables[0].Rows[0]["problem"].ToString();
                }
                if (ds.Tables[0].Rows[0]["answer"] != null && ds.Tables[0].Rows[0]["answer"].ToString() != "")
                {
                    model.answer = ds.Tables[0].Rows[0]["answer"].ToString();
                }
                if (ds.Tables[0].Rows[0]["removeMoney"] != null && ds.Tables[0].Rows[0]["removeMoney"].ToString() != "")
                {
                    // removeMoney is parsed as float, while money, pay and notPay below use
                    // decimal. Each Parse reads the text that ToString produced in the same
                    // culture, so the decimal separator round-trips.
                    model.removeMoney = float.Parse(ds.Tables[0].Rows[0]["removeMoney"].ToString());
                }
                if (ds.Tables[0].Rows[0]["state"] != null && ds.Tables[0].Rows[0]["state"].ToString() != "")
                {
                    // A bit column prints as "True" or "False", hence the lower-cased comparison,
                    // and "1" covers numeric storage. For example, "True" becomes "true" and sets
                    // state to true, while "0" or any other non-empty text sets it to false.
                    if ((ds.Tables[0].Rows[0]["state"].ToString() == "1") || (ds.Tables[0].Rows[0]["state"].ToString().ToLower() == "true"))
                    {
                        model.state = true;
                    }
                    else
                    {
                        model.state = false;
                    }
                }
                if (ds.Tables[0].Rows[0]["money"] != null && ds.Tables[0].Rows[0]["money"].ToString() != "")
                {
                    model.money = decimal.Parse(ds.Tables[0].Rows[0]["money"].ToString());
                }
                if (ds.Tables[0].Rows[0]["pay"] != null && ds.Tables[0].Rows[0]["pay"].ToString() != "")
                {
                    model.pay = decimal.Parse(ds.Tables[0].Rows[0]["pay"].ToString());
                }
                if (ds.Tables[0].Rows[0]["notPay"] != null && ds.Tables[0].Rows[0]["notPay"].ToString() != "")
                {
                    model.notPay = decimal.Parse(ds.Tables[0].Rows[0]["notPay"].ToString());
                }
                if (ds.Tables[0].Rows[0]["parentId"] != null && ds.Tables[0].Rows[0]["parentId"].ToString() != "")
                {
                    model.parentId = int.Parse(ds.Tables[0].Rows[0]["parentId"].ToString());
                }
                if (ds.Tables[0].Rows[0]["regTime"] != null && ds.Tables[0].Rows[0]["regTime"].ToString() != "")
                {
                    model.regTime = DateTime.Parse(ds.Tables[0].Rows[0]["regTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["lastIP"] != null && ds.Tables[0].Rows[0]["lastIP"].ToString() != "")
                {
                    model.lastIP = ds.Tables[0].Rows[0]["lastIP"].ToString();
                }
                if (ds.Tables[0].Rows[0]["lastTime"] != null && ds.Tables[0].Rows[0]["lastTime"].ToString() != "")
                {
                    model.lastTime = DateTime.Parse(ds.Tables[0].Rows[0]["lastTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["remark"] != null && ds.Tables[0].Rows[0]["remark"].ToString() != "")
                {
                    model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                }
                if (ds.Tables[0].Rows[0]["mobile"] != null && ds.Tables[0].Rows[0]["mobile"].ToString() != "")
                {
                    // int.Parse throws on text that is not a whole number within int range. A
                    // stored mobile, card or other int-mapped value that does not fit stops the
                    // whole load with an exception rather than skipping that field.
                    model.mobile = int.Parse(ds.Tables[0].Rows[0]["mobile"].ToString());
                }
                if (ds.Tables[0].Rows[0]["card"] != null && ds.Tables[0].Rows[0]["card"].ToString() != "")
                {
                    model.card = int.Parse(ds.Tables[0].Rows[0]["card"].ToString());
                }
                if (ds.Tables[0].Rows[0]["gid"] != null && ds.Tables[0].Rows[0]["gid"].ToString() != "")
                {
                    model.gid = int.Parse(ds.Tables[0].Rows[0]["gid"].ToString());
                }
                if (ds.Tables[0].Rows[0]["secretkey"] != null && ds.Tables[0].Rows[0]["secretkey"].ToString() != "")
                {
                    model.secretkey = ds.Tables[0].Rows[0]["secretkey"].ToString();
                }
                if (ds.Tables[0].Rows[0]["duizhang"] != null && ds.Tables[0].Rows[0]["duizhang"].ToString() != "")
                {
                    model.duizhang = int.Parse(ds.Tables[0].Rows[0]["duizhang"].ToString());
                }
                if (ds.Tables[0].Rows[0]["jiesuan"] != null && ds.Tables[0].Rows[0]["jiesuan"].ToString() != "")
                {
                    model.jiesuan = int.Parse(ds.Tables[0].Rows[0]["jiesuan"].ToString());
                }
                if (ds.Tables[0].Rows[0]["djemail"] != null && ds.Tables[0].Rows[0]["djemail"].ToString() != "")
                {
                    model.djemail = ds.Tables[0].Rows[0]["djemail"].ToString();
                }
                if (ds.Tables[0].Rows[0]["messageboard"] != null && ds.Tables[0].Rows[0]["messageboard"].ToString() != "")
                {
                    model.messageboard = int.Parse(ds.Tables[0].Rows[0]["messageboard"].ToString());
                }

                return model;
            }
            return null;
        }
        /// <summary>
        /// Builds a per-user money summary with pay, notPay, the summed userPrice of qualifying
        /// orders, and the agent name reached through parentID.
        /// </summary>
        public static DataSet GetMoneyInfo(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                strSql.Append("select a.id,a.userName,a.pay,a.notPay,isnull(sum(userPrice),0) as userPrice,agentName from  ");
                // Today's date is concatenated as a literal, so CreateDate < today counts only
                // orders from before today's midnight. These conditions sit in the ON clause
                // rather than WHERE, so users with no matching orders still appear, and isnull
                // turns their empty sum into 0.
                strSql.Append("  users a left join agent c on a.parentID=C.ID LEFT JOIN orders b on a.id=b.userID and CreateDate<'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "' and status=1  and b.state=0 where ");
                if (userEntity.id != 0)
                {
                    // An id of 0 means no id filter. A non-zero id is formatted into the text as a
                    // number and matched on the users side.
                    strSql.AppendFormat("a.id={0} and ", userEntity.id);
                }
                //登录名
                if (userEntity.userName != "")
                {
                    // Exact match on the login name, bound as a parameter. A null userName differs
                    // from "" and so also adds this clause, with an empty-string value.
                    strSql.Append("a.userName=@userName and ");
                    parameters.Add(new SqlParameter("@userName", userEntity.userName ?? ""));
                }
                // Grouping by the user and agent columns yields one row per user. Rows are ordered
                // by summed userPrice, then pay, then notPay, each largest first.
                strSql.Append(" 1=1 group by a.id,userName,a.pay,a.notPay,agentName order by userPrice desc,a.pay desc,a.notPay desc  ");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw (ex);
            }

            return ds;
        }

        public static DataSet GetNotPayUser(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                // Returns profile, bank and balance columns straight from users with no joins; the
                // result is sorted by notPay, largest first.
                strSql.Append("select id,userName,password,name,idCard,gender,qq_msn,email,tel,postCode,address,siteName,siteUrl,bankUser,bankType,bankCard,bankAddress,problem,answer,pay,notPay,parentId,regTime,lastTime,mobile,card from users where");
                //用户ID
                if (userEntity.id != 0)
                {
                    // An id of 0 disables this filter, so id 0 cannot be used to look up a
                    // specific row.
                    strSql.Append(" id=" + userEntity.id + " and ");
                }
                //登录名或真实姓名或QQ或任意的联系电话或商城名称
                if (userEntity.userName != "")
                {
                    // The one userName value acts as a keyword searched as a substring in six
                    // columns, and a row matches if any one contains it. Because the value sits
                    // between % signs in SQL, % and _ inside the keyword keep their LIKE wildcard
                    // meaning.
                    strSql.Append(" (userName like '%'+@keyword+'%' or name like '%'+@keyword+'%' or qq_msn like '%'+@keyword+'%' or tel like '%'+@keyword+'%' or siteName like '%'+@keyword+'%' or siteUrl like '%'+@keyword+'%') and ");
                    parameters.Add(new SqlParameter("@keyword", userEntity.userName ?? ""));
                }
                strSql.Append("  1=1 order by notPay desc ");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// 得到默认留言板开关状态
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static int GetSwithMessageBoardState(int userID)
        {
            // Returns 0 both when no user has that id and when messageboard is null or empty, so
            // callers cannot tell those cases from a stored 0.
            string strSql = "select messageboard from users where id=@userID";
            SqlParameter[] parameters = { 					
					new SqlParameter("@userID",SqlDbType.Int,4)};
            parameters[0].Value = userID;

            DataSet ds = DAL.ExecuteDataSet(strSql, parameters);
            int messageboard = 0;
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (string.IsNullOrEmpty(ds.Tables[0].Rows[0]["messageboard"].ToString()))
                {
                    return 0;
                }
                else
                {
                    // int.Parse throws if the stored value is not an integer, and that exception
                    // is not caught here.
                    messageboard = int.Parse(ds.Tables[0].Rows[0]["messageboard"].ToString());
                }


            }
            return messageboard;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetUser(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                // Uses the same column list and filters as GetNotPayUser; only the ordering
                // differs, here ascending by regTime.
                strSql.Append("select id,userName,password,name,idCard,gender,qq_msn,email,tel,postCode,address,siteName,siteUrl,bankUser,bankType,bankCard,bankAddress,problem,answer,pay,notPay,parentId,regTime,lastTime,mobile,card from users where");
                //用户ID
                if (userEntity.id != 0)
                {
                    strSql.Append(" id=" + userEntity.id + " and ");
                }
                //登录名或真实姓名或QQ或任意的联系电话或商城名称
                if (userEntity.userName != "")
                {
                    // Because userName doubles as a free-text keyword, passing a login name can
                    // also return users whose name, qq_msn, tel, siteName or siteUrl merely
                    // contain that text.
                    strSql.Append(" (userName like '%'+@keyword+'%' or name like '%'+@keyword+'%' or qq_msn like '%'+@keyword+'%' or tel like '%'+@keyword+'%' or siteName like '%'+@keyword+'%' or siteUrl like '%'+@keyword+'%') and ");
                    parameters.Add(new SqlParameter("@keyword", userEntity.userName ?? ""));
                }
                strSql.Append("  1=1 order by regTime");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// 获取会员ID
        /// </summary>
        public static int getUserID(string userName, string key)
        {
            // Resolves an id from the pair of userName and secretkey, so both must match the same
            // row. A result of 0 means no match.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from users");
            strSql.Append(" where userName=@userName and secretkey=@secretkey ");
            SqlParameter[] parameters = {
					new SqlParameter("@userName", userName),
                    new SqlParameter("@secretkey", key)};
            object userID = SqlHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), parameters);
            // A DBNull scalar maps to 0. Convert.ToInt32 also turns a null reference into 0, so an
            // empty result yields 0 either way; any other value is converted to an int.
            if (userID == DBNull.Value)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(userID);
            }
        }

        /// <summary>
        ///得到用户设置价格
        /// </summary>
        public static DataSet GetUserPrice(UserInfoModel userEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Lists paylist entries with their cost and the user's own ticheng percentage. The
                // left join leaves percentage null for entries where the user has no row.
                strSql.Append("select id,pname,cost,b.percentage from paylist a left join ");
                strSql.Append(" (select userID,pID,percentage from ticheng where   ");
                // userEntity.id is formatted into the subquery text, which filters ticheng before
                // the join so that only this user's rows can attach to paylist entries.
                strSql.AppendFormat(" userID={0}) ", userEntity.id);
                // Same precedence as in GetAgentUserSetPrice: only the id=7 test is paired with
                // parent is not null. Results are sorted by id instead of sort.
                strSql.Append("  b on a.id=b.pID where (parent!='' or id=6 or id=7 and parent is not null ) order by id  ");
                ds = DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw (ex);
            }

            return ds;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static int InsertData(UserInfoModel userEntity)
        {
            int iResult = 0;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into users(");
                // Columns not listed here, such as money, pay, notPay, mobile, card and
                // messageboard, take whatever the table supplies for a new row.
                strSql.Append("userName,password,name,idCard,gender,qq_msn,email,tel,postCode,address,siteName,siteUrl,bankType,bankUser,bankCard,bankAddress,problem,answer,state,parentID,regTime,lastTime,secretkey)");
                strSql.Append(" values (");
                strSql.Append("@userName,@password,@name,@idCard,@gender,@qq_msn,@email,@tel,@postCode,@address,@siteName,@siteUrl,@bankType,@bankUser,@bankCard,@bankAddress,@problem,@answer,@state,@parentID,@regTime,@lastTime,@secretkey)");
                // The batch ends with select @@IDENTITY, so the identity value created by the
                // insert comes back as the batch's result. iResult holds whatever
                // DAL.ExecuteNonQueryIdentity returns for this batch.
                strSql.Append(";select @@IDENTITY");
                // Each new user gets a secretkey made from a fresh GUID in "N" format, 32 hex
                // digits without hyphens. Any secretkey already on userEntity is ignored here;
                // updateUserKey is the method that writes a chosen key.
                SqlParameter[] parameters = {
					new SqlParameter("@userName", userEntity.userName),
					new SqlParameter("@password", userEntity.password),
					new SqlParameter("@name", userEntity.name),
					new SqlParameter("@idCard", userEntity.idCard),
					new SqlParameter("@gender", userEntity.gender),
					new SqlParameter("@qq_msn", userEntity.qq_msn),
					new SqlParameter("@email", userEntity.email),
					new SqlParameter("@tel", userEntity.tel),
					new SqlParameter("@postCode", userEntity.postCode),
					new SqlParameter("@address", userEntity.address),
					new SqlParameter("@siteName", userEntity.siteName),
					new SqlParameter("@siteUrl", userEntity.siteUrl),
					new SqlParameter("@bankType", userEntity.bankType),
					new SqlParameter("@bankUser", userEntity.bankUser),
					new SqlParameter("@bankCard", userEntity.bankCard),
					new SqlParameter("@bankAddress", userEntity.bankAddress),
					new SqlParameter("@problem", userEntity.problem),
					new SqlParameter("@answer", userEntity.answer),
					new SqlParameter("@state", userEntity.state),
					new SqlParameter("@parentID", userEntity.parentId),
					new SqlParameter("@regTime", userEntity.regTime),
					new SqlParameter("@lastTime", userEntity.lastTime),
                    new SqlParameter("@secretkey",Guid.NewGuid().ToString("N"))
                    };
                iResult = DAL.ExecuteNonQueryIdentity(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iResult;
        }



        /// <summary>
        /// 指定用户在一段时间内接口类型统计
        /// </summary>
        public static DataSet InterfaceStatistics(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Gives one row per order type, with order count and summed price and userPrice
                // for status=1 orders. The right join keeps orders that have no matching users
                // row.
                strSql.Append("select type,count(b.id)as countOrder,sum(price)as price,sum(userPrice)as userPrice from ");
                strSql.Append(" users a right join orders b on a.id=b.userID where status=1 and ");
                //用户ID
                if (userEntity.id != 0)
                {
                    // Filters on the orders' own userID, so it applies even to orders that found
                    // no users row. An id of 0 leaves all users in.
                    strSql.AppendFormat(" b.userID={0} and ", userEntity.id);
                }
                //开始结束时间
                string regDateFrom = "2000-01-01";
                string regDateTo = System.DateTime.Now.ToString("yyyy-MM-dd");
                if (userEntity.regDateFrom != "") { regDateFrom = userEntity.regDateFrom; }
                if (userEntity.regDateTo != "") { regDateTo = userEntity.regDateTo; }

                // Uses the same window and default dates as GameUserStatistics. Unlike the other
                // date clauses this one has no trailing "and", because it is always the last
                // condition before group by; a condition added after it needs its own leading
                // "and".
                strSql.Append(" createDate between @regDateFrom+' 0:0:01' and @regDateTo+' 23:59:59' ");
                SqlParameter[] parameters = {
                    new SqlParameter("@regDateFrom", regDateFrom ?? ""),
                    new SqlParameter("@regDateTo", regDateTo ?? "")
                    };

                strSql.Append(" group by type order by price desc");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;

        }

        /// <summary>
        /// 用户登录
        /// </summary>
        public static DataSet Login(UserInfoModel userEntity)
        {
            DataSet ds;
            StringBuilder strSql = new StringBuilder();
            // Matches the exact userName and password values and returns id, state, lastIP and
            // lastTime, with an empty table meaning no match. state is returned but not checked
            // here, so the caller decides how it affects login.
            strSql.Append("select id,state,lastIP,lastTime from Users where ");
            try
            {
                strSql.Append(" userName=@userName and password=@password ");
                // A SqlParameter whose Value is null counts as not supplied and makes the command
                // fail, so nulls are sent as empty strings. Those match only rows whose stored
                // value is empty.
                SqlParameter[] parameters = {
                    new SqlParameter("@userName", userEntity.userName ?? ""),
                    new SqlParameter("@password", userEntity.password ?? "")
                    };
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// 执行用户搜索
        /// </summary>
        /// <returns></returns>
        public static DataSet SearchUserList(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                strSql.Append("select a.id,userName,a.name,state,siteName,siteUrl,agentName,a.regTime,a.lastTime,mobile,card  from ");
                // A right join is used when filtering by agent, since only rows joined to an agent
                // can pass that filter. Without an agent filter the left join keeps users whose
                // parentID has no agent row, with agentName null.
                if ((userEntity.agentName != "") || (userEntity.agentID != 0))
                {
                    strSql.Append("  users a right join agent b on a.parentID=B.id  where ");
                }
                else
                {
                    strSql.Append("  users a left join agent b on a.parentID=B.id  where ");
                }
                //推荐ID
                if (userEntity.agentName != "")
                {
                    // Exact match on the agent's name, bound as a parameter.
                    strSql.Append("  agentName=@agentName and ");
                    parameters.Add(new SqlParameter("@agentName", userEntity.agentName ?? ""));
                }
                //代理ID
                if (userEntity.agentID != 0)
                {
                    // agentID is formatted into the text as a number and compared with the agent's
                    // id, which equals the user's parentID through the join.
                    strSql.AppendFormat(" b.id={0} and ", userEntity.agentID);
                }
                //登录名或真实姓名或QQ或任意的联系电话或商城名称
                if (userEntity.userName != "")
                {
                    // The keyword is searched as a substring across six user columns, as in
                    // GetUser, but qualified with a. because agent is joined here.
                    strSql.Append(" (a.userName like '%'+@keyword+'%' or a.name like '%'+@keyword+'%' or a.qq_msn like '%'+@keyword+'%' or a.tel like '%'+@keyword+'%' or a.siteName like '%'+@keyword+'%' or a.siteUrl like '%'+@keyword+'%') and ");
                    parameters.Add(new SqlParameter("@keyword", userEntity.userName ?? ""));
                }
                string regDateFrom = "2000-01-01";
                string regDateTo = System.DateTime.Now.ToString("yyyy-MM-dd");
                if (userEntity.regDateFrom != "") { regDateFrom = userEntity.regDateFrom; }
                if (userEntity.regDateTo != "") { regDateTo = userEntity.regDateTo; }

                // Here the date window applies to the user's regTime, not to orders, using the
                // same default range and the same 0:0:01 and 23:59:59 boundaries.
                strSql.Append(" a.regTime between @regDateFrom+' 0:0:01' and @regDateTo+' 23:59:59' and ");
                parameters.Add(new SqlParameter("@regDateFrom", regDateFrom ?? ""));
                parameters.Add(new SqlParameter("@regDateTo", regDateTo ?? ""));
                // moneyFrom and moneyTo bound a user's total order price across all orders, with
                // no status filter, and both bounds are strict; 0 means no bound. For example,
                // moneyFrom 100 with moneyTo 0 keeps totals above 100. A user with no orders never
                // passes, because the subquery lists only userIDs that have orders.
                if ((userEntity.moneyFrom != 0) && (userEntity.moneyTo != 0))
                {
                    strSql.AppendFormat(" a.id in(select id from (select userID as id,sum(price) as countMoney from orders group by userID) as t1 where t1.countMoney > {0} and t1.countMoney < {1} and t1.id in(select id from users)) and ", userEntity.moneyFrom, userEntity.moneyTo);
                }
                else
                {
                    if (userEntity.moneyFrom != 0)
                    {
                        strSql.AppendFormat("  a.id in(select id from (select userID as id,sum(price) as countMoney from orders group by userID) as t1 where t1.countMoney > {0}  and t1.id in(select id from users)) and ", userEntity.moneyFrom);
                    }
                    if (userEntity.moneyTo != 0)
                    {
                        strSql.AppendFormat("  a.id in(select id from (select userID as id,sum(price) as countMoney from orders group by userID) as t1 where t1.countMoney < {0}  and t1.id in(select id from users)) and ", userEntity.moneyTo);
                    }
                }
                if (userEntity.state == false)
                {
                    // A false state restricts the list to state=0 rows. A true state adds no
                    // condition, so users in both states come back.
                    strSql.Append(" state=0 and  ");
                }
                // The constant 1=1 closes the "and" chain. Results are sorted ascending by the
                // user's regTime.
                strSql.Append("  1=1 order by a.regTime");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;

        }


        /// <summary>
        /// 执行用户移动ID
        /// </summary>
        /// <returns></returns>
        public static int ShiftUser(UserInfoModel userEntity)
        {
            int iResult = 0;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Finds the user by userName rather than id and rewrites parentid to move it under
                // a new parent. Every row with that userName is updated, and the count is
                // returned.
                strSql.Append("update users set parentid=@parentid ");
                strSql.Append(" where userName=@userName ");
                SqlParameter[] parameters = {
						new SqlParameter("@userName", userEntity.userName),
						new SqlParameter("@parentID", userEntity.parentId)
                        };
                iResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iResult;

        }
        /// <summary>
        /// 开通关闭留言板
        /// </summary>
        public static bool SwitchMessageBoard(int userID, int Switch)
        {
            StringBuilder strSql = new StringBuilder();
            // Stores Switch in messageboard exactly as given, with no range check. It returns true
            // only when DAL reports at least one updated row, so an unknown userID gives false.
            strSql.Append("update users set messageboard=@messageboard where id=@userID ");
            SqlParameter[] parameters = {
					new SqlParameter("@messageboard",SqlDbType.Int,4),				
					new SqlParameter("@userID",SqlDbType.Int,4)						};
            parameters[0].Value = Switch;
            parameters[1].Value = userID;

            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static int UpdateData(UserInfoModel userEntity)
        {
            int iResult = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update users set ");
            // Overwrites all profile and bank columns plus mobile and card with the model's
            // values, so a field left unset on the model is written as it stands. A null string
            // property leaves its parameter without a value and the command fails, as noted at
            // Login. state, parentID, secretkey and the money columns are untouched.
            strSql.Append("userName=@userName,password=@password,name=@name,idCard=@idCard,gender=@gender,qq_msn=@qq_msn,email=@email,tel=@tel,postCode=@postCode,address=@address,siteName=@siteName,siteUrl=@siteUrl,bankType=@bankType,bankUser=@bankUser,bankCard=@bankCard,bankAddress=@bankAddress,mobile=@mobile,card=@card ");
            strSql.Append("where id=@id");
            try
            {
                SqlParameter[] parameters = {
					new SqlParameter("@userName", userEntity.userName),
					new SqlParameter("@password", userEntity.password),
					new SqlParameter("@name", userEntity.name),
					new SqlParameter("@idCard", userEntity.idCard),
					new SqlParameter("@gender", userEntity.gender),
					new SqlParameter("@qq_msn", userEntity.qq_msn),
					new SqlParameter("@email", userEntity.email),
					new SqlParameter("@tel", userEntity.tel),
					new SqlParameter("@postCode", userEntity.postCode),
					new SqlParameter("@address", userEntity.address),
					new SqlParameter("@siteName", userEntity.siteName),
					new SqlParameter("@siteUrl", userEntity.siteUrl),
					new SqlParameter("@bankType", userEntity.bankType),
					new SqlParameter("@bankUser", userEntity.bankUser),
					new SqlParameter("@bankCard", userEntity.bankCard),
					new SqlParameter("@bankAddress", userEntity.bankAddress),
					new SqlParameter("@mobile",userEntity.Mobile),
					new SqlParameter("@card",userEntity.Card),
					new SqlParameter("@id", userEntity.id)};
                iResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iResult;
        }

        /// <summary>
        /// 更新用户登录信息
        /// </summary>
        public static int UpdateListInfo(UserInfoModel userEntity)
        {
            int iResult = 0;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update users set  ");
                strSql.Append("lastIP=@lastIP , ");
                strSql.Append(" lastTime=@lastTime where ");
                // The row is found by userName and password, not by id, so the update hits nothing
                // and returns 0 when either value differs from the stored one.
                strSql.Append(" userName=@userName and password=@password ");
                // lastTime is boxed before ??, so DBNull is sent only when the model's lastTime is
                // a null reference. Null strings become empty strings instead, for the reason
                // given at Login.
                SqlParameter[] parameters = {
                    new SqlParameter("@lastIP", userEntity.lastIP ?? ""),
                    new SqlParameter("@lastTime", (object)userEntity.lastTime ?? DBNull.Value),
                    new SqlParameter("@userName", userEntity.userName ?? ""),
                    new SqlParameter("@password", userEntity.password ?? "")
                    };
                iResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iResult;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static int UpdatePass(UserInfoModel userEntity)
        {
            int iResult = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update users set ");
            // Changes only the password column, keyed by id. Afterwards Login and UpdateListInfo
            // must be given the new value, because both match on password.
            strSql.Append(" password=@password  ");
            strSql.Append("where id=@id");
            try
            {
                SqlParameter[] parameters = {
					new SqlParameter("@password", userEntity.password),
					new SqlParameter("@id", userEntity.id)};
                iResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iResult;
        }



        /// <summary>
        /// 通知从接口取消订单后冲正会员资金
        /// </summary>
        public static bool UpdatePayMoneyFromTxian(int userid, decimal txmoney)
        {
            StringBuilder strSql = new StringBuilder();
            // Adds txmoney to pay in one UPDATE, so the new balance is computed by the database
            // from the stored value rather than from a value read earlier. For example, pay 50 and
            // txmoney 20 give 70, and a negative txmoney lowers pay. A null pay stays null, since
            // null plus a number is null in SQL.
            strSql.Append("update users set pay=pay+@txmoney ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@txmoney",txmoney),
					new SqlParameter("@id",userid)
                                        };
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 设置用户密钥
        /// </summary>
        public static int updateUserKey(UserInfoModel userModel)
        {
            // Stores secretkey exactly as given, through SqlHelper instead of DAL, and returns its
            // count. The two-argument Exists and getUserID compare against this stored value
            // afterwards.
            string strSql = "update users set secretkey=@key where id=@userid";
            SqlParameter[] parm = new SqlParameter[]{
                        new SqlParameter("@key",userModel.secretkey),
                        new SqlParameter("@userid",userModel.id)
                        };
            return SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parm);
        }

        /// <summary>
        /// 获取用户对账结算信息 Api_WebServices_公共接口
        /// </summary>
        public static DataSet UserApp_GetUser(int id)
        {
            DataSet ds = null;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Returns only duizhang, jiesuan and djemail for the given id, as a single row or
                // an empty table when the id is unknown.
                strSql.Append("select duizhang,jiesuan,djemail ");
                strSql.Append(" FROM [users] ");
                strSql.Append(" where id=@id ");
                SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
                    };
                parameters[0].Value = id;
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }

        /// <summary>
        /// Returns a one-column set holding the stored password for the id, or an empty table when
        /// no such user exists. No try block surrounds it, so any exception reaches the caller
        /// directly.
        /// </summary>
        public static DataSet UserApp_GetUserPwd(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select password ");
            strSql.Append(" FROM [users] ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
                    };
            parameters[0].Value = id;
            return DAL.ExecuteDataSet(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新用户登录信息 Api_WebServices_公共接口 UpdateUserDJEmail
        /// </summary>
        public static int UserApp_UpdateUserDJEmail(UserInfoModel userEntity)
        {
            int iResult = 0;
            StringBuilder strSql = new StringBuilder();
            // Writes the three columns that UserApp_GetUser reads, keyed by id. Every value comes
            // from the model as is.
            strSql.Append("update users set ");
            strSql.Append(" duizhang=@duizhang  ");
            strSql.Append(" ,jiesuan=@jiesuan  ");
            strSql.Append(" ,djemail=@djemail  ");
            strSql.Append("where id=@id");
            try
            {
                SqlParameter[] parameters = {
					new SqlParameter("@duizhang", userEntity.duizhang),
					new SqlParameter("@jiesuan", userEntity.jiesuan),
					new SqlParameter("@djemail", userEntity.djemail),
					new SqlParameter("@id", userEntity.id)
                    };
                iResult = DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iResult;
        }


        /// <summary>
        /// 查看指定用户游戏账号充值统计
        /// </summary>
        public static DataSet UserPayGameStatistics(UserInfoModel userEntity)
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Gives one row per user and gameUser pair, with order count and summed price. The
                // inner join drops orders that have no users row, unlike the right join in
                // GameUserStatistics.
                strSql.Append("select b.id,userName,gameUser,count(a.id)as countOrder ,sum(price) as price   ");
                strSql.Append(" from  orders a inner join users b on a.userID=b.id  where status=1 and ");
                //开始结束时间
                string regDateFrom = "2000-01-01";
                string regDateTo = System.DateTime.Now.ToString("yyyy-MM-dd");
                if (userEntity.regDateFrom != "") { regDateFrom = userEntity.regDateFrom; }
                if (userEntity.regDateTo != "") { regDateTo = userEntity.regDateTo; }

                // The window and defaults match the other statistics queries, and the trailing
                // "and" leaves room for the optional user filter that follows.
                strSql.Append(" createDate between @regDateFrom+' 0:0:01' and @regDateTo+' 23:59:59' and ");
                SqlParameter[] parameters = {
                    new SqlParameter("@regDateFrom", regDateFrom ?? ""),
                    new SqlParameter("@regDateTo", regDateTo ?? "")
                    };
                if (userEntity.id != 0)
                {
                    // The user filter is formatted into the text as a number, so adding it does
                    // not change the parameter array built above. An id of 0 covers all users.
                    strSql.AppendFormat(" userID={0} and ", userEntity.id);
                }
                // Grouping by gameUser together with the user's id and name splits a shared
                // gameUser across users. Results are sorted by summed price, largest first.
                strSql.Append(" 1=1 group by gameUser,b.id,b.userName order by price desc  ");
                ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return ds;
        }
    }
}
