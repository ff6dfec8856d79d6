/*
 * Reads and updates payment-channel data: payList rows, the interface rows they join to through
 * parent = pType, per-user UserPayList and ticheng rows, per-game award rows, and rate columns in
 * Template and TemplateSql. Every method is static and stands alone; each builds one statement in
 * a StringBuilder, with SqlParameter values or with numbers written into the text, and passes it
 * to DAL or SqlHelper. Results come back as a DataSet, a count, an affected-row count or a filled
 * PayListModel. A payList row is listed as active when parent is non-empty and as stopped when
 * parent is empty or null. A UserPayList row with status 0 removes that channel from the per-game
 * and per-user lists.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemModel.Game;
using SystemDAL;

namespace SystemBLL.Game
{
    public class PayListDLL
    {
        /// <summary>
        /// Counts UserPayList rows that match both the entity's userID and pid, so 0 means the pair
        /// has no row yet; InsertUserPayList makes no such check itself.
        /// </summary>
        public static int ExistUserPayList(PayListModel paylistEntity)
        {
            try
            {

                StringBuilder sb = new StringBuilder();
                sb.Append("select count(1) from UserPayList where ");
                sb.Append(" userId=@userId and ");
                sb.Append(" pid=@pid and");
                // The 1=1 completes the dangling "and" left by the pid fragment so the WHERE
                // clause parses.
                sb.Append(" 1=1 ");
                SqlParameter[] parameters ={
											  new SqlParameter("@userId",SqlDbType.Int,4),
											  new SqlParameter("@pid",SqlDbType.Int,4)
										  };
                parameters[0].Value = paylistEntity.userID;
                parameters[1].Value = paylistEntity.pid;
                // count(1) with no GROUP BY always returns one value, 0 when nothing matches, so
                // the parse always sees a number.
                return int.Parse(DAL.ExecuteScalar(sb.ToString(), parameters).ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the channel's name and network with the account fields of the interface row
        /// whose pType equals the channel's parent; because of the inner join, an unknown id or a
        /// parent that matches no interface gives an empty table.
        /// </summary>
        public static DataSet GetCardKEY(PayListModel payListEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select pname,network,parent,userName,customerID,sKey from payList a inner join interface b on a.parent = b.pType where a.id=" + payListEntity.id);
                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取支付供应商的信息
        /// </summary>
        /// <param name="payListEntity"></param>
        /// <returns></returns>
        public static DataSet GetInterfaceInfo(PayListModel payListEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Both tables have a remark column, so the channel's remark is aliased aRemark and
                // stays apart from the interface's remark.
                sb.Append("select a.id,pname,pType,network,parent,moneyList,agentPercentage,percentage,cost,sort,a.remark as aRemark,userName,customerID,sKey,b.remark  ");
                sb.Append(" from payList a inner join interface b on a.parent=b.pType  where ");


                // An id of 0 means no filter, so every channel with a matching interface is
                // returned, ordered by sort; the fragment ends in "and", which the 1=1 below
                // completes, e.g. "a.id=7 and 1=1".
                if (payListEntity.id != 0)
                {
                    sb.AppendFormat(" a.id={0} and ", payListEntity.id);
                }

                sb.Append(" 1=1 order by sort desc ");

                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills a new PayListModel from the first payList row with this id, or returns null when
        /// no row matches. A column is copied only when it is neither null nor empty text, so a
        /// blank or DBNull column leaves the model's default value in place.
        /// </summary>
        public static PayListModel GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 id,pname,network,parent,moneyList,percentage,agentPercentage,topList,cost,sort,remark from payList ");
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
            parameters[0].Value = id;
            PayListModel model = new PayListModel();
            DataSet ds = SqlHelper.ExecuteDataset(CommandType.Text, strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {

                // DBNull.Value is not null but prints as empty text, so the second test is the one
                // that skips database nulls.
                if (ds.Tables[0].Rows[0]["id"] != null && ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["pname"] != null && ds.Tables[0].Rows[0]["pname"].ToString() != "")
                {
                    model.pname = ds.Tables[0].Rows[0]["pname"].ToString();
                }
                if (ds.Tables[0].Rows[0]["network"] != null && ds.Tables[0].Rows[0]["network"].ToString() != "")
                {
                    model.network = ds.Tables[0].Rows[0]["network"].ToString();
                }
                if (ds.Tables[0].Rows[0]["parent"] != null && ds.Tables[0].Rows[0]["parent"].ToString() != "")
                {
                    model.parent = ds.Tables[0].Rows[0]["parent"].ToString();
                }
                if (ds.Tables[0].Rows[0]["moneyList"] != null && ds.Tables[0].Rows[0]["moneyList"].ToString() != "")
                {
                    model.moneyList = ds.Tables[0].Rows[0]["moneyList"].ToString();
                }
                if (ds.Tables[0].Rows[0]["percentage"] != null && ds.Tables[0].Rows[0]["percentage"].ToString() != "")
                {
                    // percentage, agentPercentage and cost are parsed as float using the current
                    // culture's number format; id and sort are parsed as int.
                    model.percentage = float.Parse(ds.Tables[0].Rows[0]["percentage"].ToString());
                }
                if (ds.Tables[0].Rows[0]["agentPercentage"] != null && ds.Tables[0].Rows[0]["agentPercentage"].ToString() != "")
                {
                    model.agentPercentage = float.Parse(ds.Tables[0].Rows[0]["agentPercentage"].ToString());
                }
                if (ds.Tables[0].Rows[0]["cost"] != null && ds.Tables[0].Rows[0]["cost"].ToString() != "")
                {
                    model.cost = float.Parse(ds.Tables[0].Rows[0]["cost"].ToString());
                }

                if (ds.Tables[0].Rows[0]["sort"] != null && ds.Tables[0].Rows[0]["sort"].ToString() != "")
                {
                    model.sort = int.Parse(ds.Tables[0].Rows[0]["sort"].ToString());
                }
                if (ds.Tables[0].Rows[0]["remark"] != null && ds.Tables[0].Rows[0]["remark"].ToString() != "")
                {
                    model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the RechargeProportion column of one Template row; an unknown template id gives
        /// an empty table.
        /// </summary>
        public static DataSet getPay_RechargeProportion(int templateid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select RechargeProportion from Template where id=" + templateid);
            return DAL.ExecuteDataSet(sb.ToString());
        }

        public static DataSet getPay_RechargeProportion_sql(int templateid)
        {
            StringBuilder sb = new StringBuilder();
            // TemplateSql stores the value as ReProportion; the alias gives callers the same
            // column name as getPay_RechargeProportion, so they can read either result the same
            // way.
            sb.Append("select ReProportion as RechargeProportion from TemplateSql where id=" + templateid);
            return DAL.ExecuteDataSet(sb.ToString());
        }


        /// <summary>
        /// 获取充值提示
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static DataSet GetPayAwardList(GameInfoModel gameEntity)
        {
            try
            {

                StringBuilder sb = new StringBuilder();

                // Lists every active channel with its award value; the left join keeps channels
                // that have no award, with jiangli as null.
                sb.Append("select id,pname,jiangli,remark from paylist a left join  (select pid,jiangli from award  ");
                // When gameEntity.id is nonzero, awards are limited to a single game id, taken
                // with top 1 from the games owned by gameEntity.userID. With id 0 the award
                // subquery is unfiltered, so a channel with awards in several games appears once
                // per award row.
                if (gameEntity.id != 0)
                {
                    sb.AppendFormat(" where gameid in(select  top 1 b.id  from users a inner join games b on a.id=b.userID where a.id={0})", gameEntity.userID);
                }
                sb.Append(" )  b on a.id=b.pid  where (parent!='' and parent is not null) order by sort desc ");

                return DAL.ExecuteDataSet(sb.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static DataSet GetPayID(PayListModel paylistEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Matches pname exactly through a parameter; a null pname is sent as DBNull, and
                // under standard null comparison pname = NULL matches no row.
                sb.Append("select id,pname,moneyList from paylist where pname=@pname");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@pname", (object)paylistEntity.pname ?? DBNull.Value)
                };
                return SqlHelper.ExecuteDataset(CommandType.Text, sb.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取充值提示
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static DataSet GetPayList(GameInfoModel gameEntity)
        {
            try
            {

                StringBuilder sb = new StringBuilder();

                // Same shape as GetPayAwardList, but a nonzero gameEntity.id filters awards by
                // that game id directly.
                sb.Append("select id,pname,jiangli,remark from paylist a left join  (select pid,jiangli from award  ");
                if (gameEntity.id != 0)
                {
                    sb.AppendFormat(" where gameid={0}",gameEntity.id);
                }
                sb.Append(" )  b on a.id=b.pid  where (parent!='' and parent is not null) order by sort desc ");

                return DAL.ExecuteDataSet(sb.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取游戏可用的支付方式
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static DataSet GetPayListPayGame(GameInfoModel gameEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Lists active channels that the game's owner has not turned off, together with
                // that game's award. The first subquery keeps only the owner's status 0 rows, so
                // after the left join b's status is non-null exactly for those channels, and the
                // WHERE status is null test drops them. For example, channel 5 with a status 0 row
                // is dropped, while channel 6 with a status 1 row or with no row is kept. In every
                // kept row isNull(status,1) yields 1 and bid yields 0.
                sb.Append("  SELECT a.id,a.pname,isNull(status,1) status,isnull(b.id,0) bid,c.jiangli,remark ");
                sb.Append("  FROM  paylist a left join   (SELECT id,pid,status FROM userpaylist  WHERE ");
                // If no game has this id, the userid subquery yields null, no UserPayList row
                // matches, and every active channel is kept.
                sb.Append("  userid=(select userID from games where id=" + gameEntity.id + ")  AND status =0) b ON a.id= b.pid " +
                    " left join   ( select pid,jiangli from award  where gameid=" + gameEntity.id + " ) c on c.pid= a.id ");
  
                sb.Append(" WHERE LEN(parent)>0 and status is null   ORDER BY sort DESC ");

                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 获取支付方式的金额列表
        /// </summary>
        /// <param name="paylistEntity"></param>
        /// <returns></returns>
        public static DataSet GetPayMoneyList(PayListModel paylistEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The id is written as a quoted literal, which SQL Server converts to the numeric
                // id column for the comparison.
                sb.Append("select moneyList from paylist where id='" + paylistEntity.id + "'");
                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The pay name is used as a column of Template, so each channel's rate sits in its own
        /// column; the result holds that one column for the given template, and a name that is not
        /// a column makes the query fail.
        /// </summary>
        public static DataSet getPaypersent(string payname, int templateid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select " + QuoteColumnName(payname) + " from Template where id=" + templateid);
            return DAL.ExecuteDataSet(sb.ToString());
        }

        /// <summary>
        /// Same column lookup as getPaypersent, against TemplateSql.
        /// </summary>
        public static DataSet getPayperset_sql(string payname, int templateid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select " + QuoteColumnName(payname) + " from TemplateSql where id=" + templateid);
            return DAL.ExecuteDataSet(sb.ToString());
        }

        /// <summary>
        /// Wraps the name in square brackets and doubles every closing bracket inside it, so the
        /// whole name is read as one identifier; for example, abc]d becomes [abc]]d]. Null is
        /// treated as an empty name.
        /// </summary>
        private static string QuoteColumnName(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }


        /// <summary>
        /// 获取支付类型信息
        /// </summary>
        /// <param name="payListEntity"></param>
        /// <returns></returns>
        public static DataSet GetPayTypeInfo(PayListModel payListEntity)
        {
            try
            {
                // Returns active channels, that is, rows with a non-empty parent; with id 0 all of
                // them are returned, otherwise only that one.
                StringBuilder sb = new StringBuilder();
                sb.Append("select id,pname,network,parent,moneyList,agentPercentage,percentage,cost,sort,remark from payList where ");


                if (payListEntity.id != 0)
                {
                    // The fragment ends in "and" for the 1=1 that follows, e.g. "id=5 and 1=1 and
                    // (parent...)".
                    sb.AppendFormat(" id={0} and", payListEntity.id);
                }

                sb.Append(" 1=1 and (parent!='' and parent is not null ) order by sort desc ");

                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取禁用的支付类型信息
        /// </summary>
        /// <param name="payListEntity"></param>
        /// <returns></returns>
        public static DataSet GetStopInterfaceInfo(PayListModel payListEntity)
        {
            try
            {
                // Counterpart of GetPayTypeInfo for stopped channels, those whose parent is empty
                // or null. The fixed condition comes first here, so the optional id filter begins
                // with "and".
                StringBuilder sb = new StringBuilder();
                sb.Append("select id,pname,network,parent,moneylist,agentPercentage,percentage,cost,sort,remark  ");
                sb.Append("  from payList where (parent ='' or parent is null)   ");

                if (payListEntity.id != 0)
                {
                    sb.AppendFormat(" and id={0} ", payListEntity.id);
                }
                sb.Append("  order by sort desc ");

                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取用户的点卡比率
        /// </summary>
        /// <param name="awardEntity"></param>
        /// <returns></returns>
        public static DataSet GetUserCard(AwardModel awardEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Returns the one channel given by awardEntity.pid with the user's percentage from
                // ticheng; the left join leaves percentage null when the user has no row for it,
                // and several ticheng rows give several output rows.
                sb.Append("select a.id,pname,b.percentage from paylist a left join  (select id,userID,pID,percentage from ticheng where userID=" + awardEntity.userID + ")  b on a.id=b.pid where a.id="+awardEntity.pid);

                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static DataSet GetUserPayList(PayListModel payListEntity)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Lists every active channel with the user's state: status defaults to 1 and bid
                // to 0 when the user has no UserPayList row, and custPer defaults to 0 when
                // ticheng has none. Duplicate UserPayList or ticheng rows for one channel repeat
                // that channel's row.
                sb.Append("  SELECT a.*,isNull(status,1) status,isnull(b.id,0) bid  ,isnull(c.percentage,0) as custPer ");
                sb.AppendFormat("  FROM  paylist a left join  (SELECT id,pid,status FROM userpaylist  WHERE userid={0}) b ON a.id= b.pid ", payListEntity.userID);
                sb.AppendFormat("  left join (select pid, percentage from ticheng where userid={0}) c on a.id=c.pid ", payListEntity.userID);

                sb.Append("   where len(parent)>0  order by sort desc ");
                return DAL.ExecuteDataSet(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public static DataSet GetUserPayList_close(PayListModel payListEntity)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  SELECT * ");
            // Keeps active channels whose id is not among the user's status 0 UserPayList rows;
            // this is the same exclusion GetPayListPayGame applies, but keyed by user id instead
            // of by game.
            sb.AppendFormat("  FROM  paylist where id not in(select pid  from userpaylist where userid={0} and status=0) and len(parent)>0 ", payListEntity.userID);
            sb.Append("    order by sort desc ");
            return DAL.ExecuteDataSet(sb.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static int InsertUserPayList(PayListModel paylistEntity)
        {
            try
            {

                // Adds one UserPayList row and returns the affected-row count from
                // DAL.ExecuteNonQuery; it does not look for an existing row, so ExistUserPayList
                // is the way to test first.
                StringBuilder sb = new StringBuilder();
                sb.Append("insert into UserPayList(");
                sb.Append("userId,pid,status,percentage)");
                sb.Append(" values (");
                sb.Append("@userId,@pid,@status,@percentage)");
                SqlParameter[] parameters ={
											  new SqlParameter("@userId",SqlDbType.Int,4),
											  new SqlParameter("@pid",SqlDbType.Int,4),
											  new SqlParameter("@status",SqlDbType.Int,4),
                                              new SqlParameter("@percentage",SqlDbType.Float,8)
										  };
                parameters[0].Value = paylistEntity.userID;
                parameters[1].Value = paylistEntity.pid;
                parameters[2].Value = paylistEntity.status;
                parameters[3].Value = paylistEntity.percentage; 

                return DAL.ExecuteNonQuery(sb.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// 修改支付供应商供应商
        /// </summary>
        /// <returns></returns>
        public static int UpdateInterfaceCompany(PayListModel payListEntity)
        {
            try
            {
                // Changes only parent. Setting it to empty moves the channel from the active lists
                // to GetStopInterfaceInfo, and a value that matches no interface pType drops the
                // channel from the inner-join queries.
                StringBuilder sb = new StringBuilder();
                sb.Append("update payList set ");
                sb.Append(" parent=@parent ");
                sb.Append(" where id=@id ");
                // These parameters are built from values, so each SQL type is inferred from the
                // .NET type of the property.
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id", payListEntity.id), 
                    new SqlParameter("@parent", payListEntity.parent)
                };

                return DAL.ExecuteNonQuery(sb.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 修改支付供应商信息
        /// </summary>
        /// <returns></returns>
        public static int UpdateInterfaceInfo(PayListModel payListEntity)
        {
            try
            {
                // Overwrites every editable column of the row except pname and network, and
                // returns the affected-row count, which is 0 for an unknown id.
                StringBuilder sb = new StringBuilder();
                sb.Append("update payList set ");
                sb.Append(" parent=@parent,");
                sb.Append("moneyList=@moneyList,");
                sb.Append("percentage=@percentage,");
                sb.Append("agentPercentage=@agentPercentage,");
                sb.Append("cost=@cost,");
                sb.Append("sort=@sort,");
                sb.Append("remark=@remark");
                sb.Append(" where id=@id ");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id", payListEntity.id), 
                    new SqlParameter("@parent", payListEntity.parent),
                    new SqlParameter("@moneyList", payListEntity.moneyList),
                    new SqlParameter("@percentage", payListEntity.percentage),
                    new SqlParameter("@agentPercentage", payListEntity.agentPercentage),
                    new SqlParameter("@cost", payListEntity.cost),
                    new SqlParameter("@sort", payListEntity.sort),
                    new SqlParameter("@remark", payListEntity.remark)
                    
                };

                return DAL.ExecuteNonQuery(sb.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更改状态
        /// </summary>
        /// <param name="paylistEntity"></param>
        /// <returns></returns>
        public static int UpdateUserPayStatus(PayListModel paylistEntity)
        {
            try
            {
                // Sets status on every row for this user and channel; if there is no such row,
                // nothing is inserted and 0 is returned, so creating the row is left to
                // InsertUserPayList.
                StringBuilder sb = new StringBuilder();
                sb.Append("update UserPayList set ");
                sb.Append("status=@status");
                sb.Append(" where userId=@userId and  pid=@pid ");
                SqlParameter[] parameters ={
											  new SqlParameter("@userId",SqlDbType.Int,4),
											  new SqlParameter("@pid",SqlDbType.Int,4),
											  new SqlParameter("@status",SqlDbType.Int,4)
                                          };
                parameters[0].Value = paylistEntity.userID;
                parameters[1].Value = paylistEntity.pid;
                parameters[2].Value = paylistEntity.status;

                return DAL.ExecuteNonQuery(sb.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }
}
