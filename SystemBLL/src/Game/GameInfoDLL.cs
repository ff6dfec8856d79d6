/*
 * Reads and writes the games table and its links to orders, users, groups, award and shareGame
 * rows on SQL Server, for a business layer that passes GameInfoModel objects in and gets DataSets,
 * counts or models back. Each static method builds one SQL statement in a StringBuilder, attaches
 * SqlParameter values or formats integer filters into the text, and hands it to DAL or SqlHelper.
 * The class holds no state, so its methods can be called in any order. Optional filters are
 * appended as "condition and " pieces and closed by "1=1", which keeps the WHERE clause valid when
 * no filter is chosen. Group membership is a comma-delimited groupid string matched with LIKE, and
 * exceptions from the data layer reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemModel.Game;
using SystemDAL;
namespace SystemBLL.Game
{
	/// <summary>
	/// 操作游戏表
	/// </summary>
    public class GameInfoDLL
    {
        /// <summary>
        /// 根据游戏ID和用户ID删除对应的游戏
        /// </summary>
        /// <param name="gameEntity">游戏实体对象,ID不能为空，用户ID不能为空</param>
        public static int DeleteData(GameInfoModel gameEntity)
        {
            try
            {
                // Both id and userID must match, so a row owned by another user is left in place
                // and the statement changes nothing; the call's result is returned as is.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("delete from games ");
                strbCmd.Append(" where id=@id and userID=@userID ");
                SqlParameter[] parameters = {
                    new SqlParameter("@id", SqlDbType.Int,4),
                                         new SqlParameter("@userID", SqlDbType.Int,4)			};
                // Values are set by array position, so these indexes must follow the array above:
                // index 0 is @id and index 1 is @userID.
                parameters[0].Value = gameEntity.id;
                parameters[1].Value = gameEntity.userID;

                return DAL.ExecuteNonQuery(strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据游戏名称判断游戏是否存在
        /// </summary>
        /// <param name="gameName">游戏名称</param>
        /// <param name="gameType">游戏类型</param>
        /// <param name="userID">用户编号</param>
        public static bool Exists(string gameName, int gameType, int userID)
        {
            try
            {
                // A game counts as existing only when name, type and owner all match, so the same
                // name under another type or another user gives false.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("select count(1) from games");
                strbCmd.Append(" where gameName=@gameName and gameType=@gameType and userID=@userID ");
                SqlParameter[] parameters ={
					new SqlParameter("@gameName",gameName),
                    new SqlParameter("@gameType",gameType),
                    new SqlParameter("@userID",userID)
                                          };

                // count(1) without grouping always yields one row, so the scalar is a number; any
                // count above zero, including duplicates, returns true.
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, strbCmd.ToString(), parameters)) > 0)
                {

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 游戏充值统计
        /// </summary>
        public static DataSet GamePayStatistics(GameInfoModel gameEntity)
        {
            try
            {
                // Each output row is one user-and-game-name group: countOrder counts only orders
                // whose status is 1, and price sums their prices, with orders of any other status
                // adding 0. Example: orders of status 1 priced 10 and 20 plus one of status 0
                // priced 50 give countOrder 2 and price 30.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("select c.id,userName,gameName,count(case status when 1 then b.id else null end)as countOrder,sum(case status when 1 then price else 0 end)as price  ");
                // games is left-joined to orders, but the later date condition on b.createDate
                // needs a matching order, so a game with no order in the range yields no row.
                strbCmd.Append("  from   games a left join orders b on a.id=b.gameID inner join users c on a.userID=c.id  where  ");
                // userID 0 means every user; any other value is formatted into the text as an
                // integer.
                if (gameEntity.userID != 0)
                {
                    strbCmd.AppendFormat(" a.userID={0} and ", gameEntity.userID);
                }
                // Without regDateFrom the range starts at this fixed early day, and without
                // regDateTo it ends today, written as yyyy-MM-dd.
                string startDate = "2000-01-01";
                string endDate = DateTime.Now.ToString("yyyy-MM-dd");
                // An empty string keeps the default; a supplied value is passed on as text, so it
                // must be a date SQL Server can read.
                if (gameEntity.regDateFrom != "")
                {
                    startDate = gameEntity.regDateFrom;
                }
                if (gameEntity.regDateTo != "")
                {
                    endDate = gameEntity.regDateTo;
                }
                strbCmd.Append(" b.createDate between @startDate and @endDate and ");
                // "1=1" closes the trailing "and" left by the pieces above; grouping by user id,
                // game name and user name merges games that share a name under one user.
                strbCmd.Append(" 1=1 group by c.id,gameName,userName order by price desc ");
                // The time suffixes make both ends inclusive whole days: a regDateTo value D
                // becomes "D 23:59:59", so orders made late on that day still count.
                SqlParameter[] parameters = {
                    new SqlParameter("@startDate", startDate + " 0:0:00"),
                    new SqlParameter("@endDate", endDate + " 23:59:59")
                                            };
                return SqlHelper.ExecuteDataset(CommandType.Text, strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取游戏参数
        /// </summary>
        public static DataSet GetGameConfig(GameInfoModel gameEntity)
        {
            try
            {
                StringBuilder strbCmd = new StringBuilder();

                // Returns an order's game connection and delivery fields joined from games and
                // orders; an order with no matching game row, or no such order, gives an empty
                // table because of the inner join.
                strbCmd.Append("select b.userid,host,port,gameID,gamePath,gameType,version,gameKEY,npcName,yuanbao,gameUser,type,price,sendCode,b.createDate,b.status from ");
                strbCmd.Append(" games a inner join orders b on a.id=b.gameID where ");
                strbCmd.Append(" orderNo=@orderNo");
                // The order number is taken from the model's npcName property, with null sent as
                // an empty string.
                SqlParameter[] parameters = {
                    new SqlParameter("@orderNo", gameEntity.npcName ?? "")
                                            };
                return SqlHelper.ExecuteDataset(CommandType.Text, strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取某个游戏的奖励列表
        /// </summary>
        public static DataSet GetGameJiangli(GameInfoModel gameEntity)
        {
            try
            {
                StringBuilder strbCmd = new StringBuilder();
                // isnull turns a NULL jiangli into 0, so callers see a number on every award row;
                // games without award rows yield nothing because of the inner join.
                strbCmd.Append("select gameID,pid,isnull(jiangli,0)as jiangli from games inner join award on games.id=award.gameID  WHERE ");
                // The model's sort value is used as the award pid and its id as the gameID; both
                // are formatted into the text as integers.
                strbCmd.AppendFormat("gameID={0} and  pid={1}", gameEntity.id, gameEntity.sort);
                return DAL.ExecuteDataSet(strbCmd.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据条件获得数据列表
        /// </summary>
        public static DataSet GetGames(string sqlwhere)
        {
            try
            {
                // sqlwhere becomes the whole condition after "where", so it must be a non-empty
                // SQL predicate; an empty one leaves "where order by". This column list also
                // leaves out TempletID, unlike the model overload.
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select id,gameName,groupid,gameType,version,userID,sort,host,port,gameKEY,Currency,yuanbao,gamePath,npcName,npcCoordinates,jfb,name1,name2,address1,address2 from games where ");
                strSql.Append(sqlwhere);
                strSql.Append(" order by sort desc");
                return DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取游戏表数据
        /// </summary>
        /// <param name="gameEntity">游戏实体，其中用户ID,不能为空，默认0为全部查找</param>
        public static DataSet GetGames(GameInfoModel gameEntity)
        {
            try
            {
                // Each filter applies only when its value is not neutral: 0 for userID, id and
                // TempletID, -1 for gameType and the empty string for groupid. When all are
                // neutral, every game is returned, highest sort first.
                StringBuilder strbCmd = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                strbCmd.Append("select id,gameName,groupid,gameType,version,userID,sort,host,port,gameKEY,Currency,yuanbao,gamePath,npcName,npcCoordinates,jfb,name1,name2,address1,address2,TempletID from games where ");
                if (gameEntity.userID != 0)
                {
                    strbCmd.AppendFormat(" userID={0} and ", gameEntity.userID);
                }
                if (gameEntity.id != 0)
                {
                    strbCmd.AppendFormat(" id={0} and ", gameEntity.id);
                }
                if (gameEntity.gameType != -1)
                {
                    strbCmd.AppendFormat(" gameType={0} and ", gameEntity.gameType);
                }
                if (gameEntity.groupid != "")
                {
                    // groupid holds ids wrapped in commas, such as ",3,12,"; putting commas around
                    // the value matches whole ids only, so "12" matches that row but "2" does not.
                    // A null groupid passes the check above and is sent as an empty value,
                    // matching only rows that contain ",,".
                    strbCmd.Append(" groupid like '%,'+@groupid+',%' and ");
                    parameters.Add(new SqlParameter("@groupid", gameEntity.groupid ?? ""));
                }
                if (gameEntity.TempletID != 0)
                {
                    strbCmd.AppendFormat(" TempletID={0} and ", gameEntity.TempletID);
                }
                // "1=1" absorbs the trailing "and" of the last filter, or stands alone when no
                // filter applies.
                strbCmd.Append(" 1=1 order by sort desc");
                return SqlHelper.ExecuteDataset(CommandType.Text, strbCmd.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据类型获取对应游戏
        /// </summary>
        /// <param name="type">类型</param>
        public static string getGameType(int type)
        {
            // Codes 1 to 4 map to display names; any other code, including 0 and negatives, gives
            // an empty string.
            switch (type)
            {
                case 1: return "热血传奇";
                case 2: return "传奇世界";
                case 3: return "SQL通用";
                case 4: return "传奇3";

                default: return "";
            }
        }
        /// <summary>
        /// 获取分组游戏表数据
        /// </summary>
        /// <param name="gameEntity">游戏实体，其中分组ID,不能为空，默认0为全部查找</param>
        public static DataSet GetGroupGames(GameInfoModel gameEntity)
        {
            try
            {
                // Here the string "0" means all groups, not the empty string as in GetGames. An
                // empty or null groupid still adds the filter and is sent as an empty value,
                // matching only rows whose list contains ",,".
                StringBuilder strbCmd = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                strbCmd.Append("select id,gameName,gameType,version,userID,sort,host,port,gameKEY,Currency,yuanbao,gamePath,npcName,npcCoordinates from games where ");


                if (gameEntity.groupid != "0")
                {
                    strbCmd.Append(" groupid like '%,'+@groupid+',%' and ");
                    parameters.Add(new SqlParameter("@groupid", gameEntity.groupid ?? ""));

                }
                strbCmd.Append(" 1=1 order by sort desc");
                return SqlHelper.ExecuteDataset(CommandType.Text, strbCmd.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据游戏id查询分享记录
        /// </summary>
        public static DataSet GetList(GameInfoModel gameEntity)
        {

            // Lists the groups a game has been shared to: each shareGame row matching both the
            // given userID and gameID yields that group's id and name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select b.id ,groupName from shareGame a inner join groups b on a.groupID=b.id where ");
            // Both values are formatted into the text as integers; a 0 is matched literally and is
            // not treated as "all".
            strSql.AppendFormat(" userID={0} and gameID={1}   ", gameEntity.userID, gameEntity.id);
            return DAL.ExecuteDataSet(strSql.ToString());
        }
        /// <summary>
        /// 根据游戏ID获取游戏实体
        /// </summary>
        /// <param name="id">游戏ID</param>
        public static GameInfoModel GetModel(int id)
        {
            // top 1 with an id filter returns at most one row; when there is none the method
            // returns null rather than an empty model, so callers must check for null.
            StringBuilder strbCmd = new StringBuilder();
            strbCmd.Append("select  top 1 id,gameName,gameType,version,userID,groupid,sort,host,port,gameKEY,Currency,yuanbao,gamePath,npcName,npcCoordinates,createDate,jfb,name1,address1,name2,address2,TempletID from games ");
            strbCmd.Append(" where id=@id");
            SqlParameter[] parameters ={
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = id;

            GameInfoModel model = new GameInfoModel();
            DataSet ds = SqlHelper.ExecuteDataset(CommandType.Text, strbCmd.ToString(), parameters);
            // Each column is copied only when its text is non-empty; a NULL column comes back as
            // DBNull, whose text is empty, so the model keeps its default for that property.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["id"] != null && ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    // int.Parse throws if the column text is not a whole number, which ends the
                    // method with an exception instead of a partly filled model.
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["gameName"] != null && ds.Tables[0].Rows[0]["gameName"].ToString() != "")
                {
                    model.gameName = ds.Tables[0].Rows[0]["gameName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["gameType"] != null && ds.Tables[0].Rows[0]["gameType"].ToString() != "")
                {
                    model.gameType = int.Parse(ds.Tables[0].Rows[0]["gameType"].ToString());
                }
                if (ds.Tables[0].Rows[0]["version"] != null && ds.Tables[0].Rows[0]["version"].ToString() != "")
                {
                    model.Version = int.Parse(ds.Tables[0].Rows[0]["version"].ToString());
                }


                if (ds.Tables[0].Rows[0]["userID"] != null && ds.Tables[0].Rows[0]["userID"].ToString() != "")
                {
                    model.userID = int.Parse(ds.Tables[0].Rows[0]["userID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["groupid"] != null && ds.Tables[0].Rows[0]["groupid"].ToString() != "")
                {
                    model.groupid = ds.Tables[0].Rows[0]["groupid"].ToString();
                }
                if (ds.Tables[0].Rows[0]["sort"] != null && ds.Tables[0].Rows[0]["sort"].ToString() != "")
                {
                    model.sort = int.Parse(ds.Tables[0].Rows[0]["sort"].ToString());
                }
                if (ds.Tables[0].Rows[0]["host"] != null && ds.Tables[0].Rows[0]["host"].ToString() != "")
                {
                    model.host = ds.Tables[0].Rows[0]["host"].ToString();
                }

                if (ds.Tables[0].Rows[0]["port"] != null && ds.Tables[0].Rows[0]["port"].ToString() != "")
                {
                    model.port = int.Parse(ds.Tables[0].Rows[0]["port"].ToString());
                }
                if (ds.Tables[0].Rows[0]["gameKEY"] != null && ds.Tables[0].Rows[0]["gameKEY"].ToString() != "")
                {
                    model.gameKEY = ds.Tables[0].Rows[0]["gameKEY"].ToString();
                }

                if (ds.Tables[0].Rows[0]["Currency"] != null && ds.Tables[0].Rows[0]["Currency"].ToString() != "")
                {
                    model.Currency = ds.Tables[0].Rows[0]["Currency"].ToString();
                }
                if (ds.Tables[0].Rows[0]["yuanbao"] != null && ds.Tables[0].Rows[0]["yuanbao"].ToString() != "")
                {
                    model.yuanbao = int.Parse(ds.Tables[0].Rows[0]["yuanbao"].ToString());
                }
                if (ds.Tables[0].Rows[0]["gamePath"] != null && ds.Tables[0].Rows[0]["gamePath"].ToString() != "")
                {
                    model.gamePath = ds.Tables[0].Rows[0]["gamePath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["npcName"] != null && ds.Tables[0].Rows[0]["npcName"].ToString() != "")
                {
                    model.npcName = ds.Tables[0].Rows[0]["npcName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["npcCoordinates"] != null && ds.Tables[0].Rows[0]["npcCoordinates"].ToString() != "")
                {
                    model.npcCoordinates = ds.Tables[0].Rows[0]["npcCoordinates"].ToString();
                }
                if (ds.Tables[0].Rows[0]["createDate"] != null && ds.Tables[0].Rows[0]["createDate"].ToString() != "")
                {
                    // DateTime.Parse reads back the text produced by ToString, and both use the
                    // current culture, so the value survives the trip only while that culture
                    // stays the same.
                    model.createDate = DateTime.Parse(ds.Tables[0].Rows[0]["createDate"].ToString());
                }
                if (ds.Tables[0].Rows[0]["jfb"] != null && ds.Tables[0].Rows[0]["jfb"].ToString() != "")
                {
                    model.Jfb = int.Parse(ds.Tables[0].Rows[0]["jfb"].ToString());
                }
                if (ds.Tables[0].Rows[0]["name1"] != null && ds.Tables[0].Rows[0]["name1"].ToString() != "")
                {
                    model.Name1 = ds.Tables[0].Rows[0]["name1"].ToString();
                }
                if (ds.Tables[0].Rows[0]["address1"] != null && ds.Tables[0].Rows[0]["address1"].ToString() != "")
                {
                    model.Address1 = ds.Tables[0].Rows[0]["address1"].ToString();
                }
                if (ds.Tables[0].Rows[0]["name2"] != null && ds.Tables[0].Rows[0]["name2"].ToString() != "")
                {
                    model.Name2 = ds.Tables[0].Rows[0]["name2"].ToString();
                }
                if (ds.Tables[0].Rows[0]["address2"] != null && ds.Tables[0].Rows[0]["address2"].ToString() != "")
                {
                    model.Address2 = ds.Tables[0].Rows[0]["address2"].ToString();
                }

                if (ds.Tables[0].Rows[0]["TempletID"] != null && ds.Tables[0].Rows[0]["TempletID"].ToString() != "")
                {
                    model.TempletID = int.Parse(ds.Tables[0].Rows[0]["TempletID"].ToString());
                }
                // Only the columns named in the select are copied; properties with no column here,
                // such as regDateFrom, keep their defaults.
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获取共享的游戏
        /// </summary>
        public static DataSet GetShareList(GameInfoModel gameEntity)
        {
            // Returns every column of each game whose comma-wrapped groupid contains the given
            // group id, ties on sort broken by higher id first. There is no owner filter, so games
            // of any user that list this group are included.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from games where groupid like '%,'+@groupid+',%' order by sort desc ,id desc ");
            SqlParameter[] parameters = {
                new SqlParameter("@groupid", gameEntity.groupid ?? "")
                                        };
            return SqlHelper.ExecuteDataset(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 游戏区服充值统计
        /// </summary>
        public static DataSet GroupStatistics(GameInfoModel gameEntity)
        {
            try
            {
                StringBuilder strbCmd = new StringBuilder();
                // Each row is one group: countOrder counts the status-1 orders of all games
                // listing that group, and price sums their prices, with other statuses adding 0.
                strbCmd.Append("select b.id,groupName ,count(case status when 1 then d.id else null end)as countOrder,sum(case status when 1 then price else 0 end)as price  ");
                // Games join groups through the comma-wrapped groupid text, so a game in two
                // groups adds its orders to both. The date condition on d.createDate drops groups
                // with no order in the range despite the left joins.
                strbCmd.Append("  from users a left join groups b on a.id=b.userID left join games c on c.groupid like '%,'+cast(b.id as varchar(20))+',%' left join orders d on c.id=d.gameID where   ");
                if (gameEntity.userID != 0)
                {
                    // The user filter is on the users table's id here; 0 means all users.
                    strbCmd.AppendFormat(" a.id={0} and ", gameEntity.userID);
                }
                string startDate = "2000-01-01";
                string endDate = DateTime.Now.ToString("yyyy-MM-dd");
                if (gameEntity.regDateFrom != "")
                {
                    startDate = gameEntity.regDateFrom;
                }
                if (gameEntity.regDateTo != "")
                {
                    endDate = gameEntity.regDateTo;
                }
                // The date defaults and whole-day bounds work as in GamePayStatistics, applied to
                // the orders joined through the groups.
                strbCmd.Append(" d.createDate between @startDate and @endDate and ");
                strbCmd.Append(" 1=1 group by b.id,groupName order by price desc ");
                SqlParameter[] parameters = {
                    new SqlParameter("@startDate", startDate + " 0:0:00"),
                    new SqlParameter("@endDate", endDate + " 23:59:59")
                                            };
                return SqlHelper.ExecuteDataset(CommandType.Text, strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region 添加游戏
        /// <summary>
        /// 添加游戏
        /// </summary>
        public static int InsertData(GameInfoModel gameEntity)
        {

            try
            {
                // Column names and value placeholders must stay in the same order, since SQL pairs
                // them by position; parameters bind by name, so their order in the array below is
                // free.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("insert into games(");
                strbCmd.Append("gameName,gameType,version,groupid,userID,sort,host,port,gameKEY,Currency,yuanbao,gamePath,npcName,npcCoordinates,createDate,jfb,name1,name2,address1,address2,TempletID)");
                strbCmd.Append(" values (");
                strbCmd.Append("@gameName,@gameType,@version,@groupid,@userID,@sort,@host,@port,@gameKEY,@Currency,@yuanbao,@gamePath,@npcName,@npcCoordinates,@createDate,@jfb,@name1,@name2,@address1,@address2,@TempletID )");

                // Each SqlParameter here takes its SQL type from the property's .NET type;
                // createDate comes from the model, not from the server clock.
                SqlParameter[] parameters = {
					    new SqlParameter("@gameName",gameEntity.gameName),
                        new SqlParameter("@gameType", gameEntity.gameType),
                        new SqlParameter("@version", gameEntity.Version),
					    new SqlParameter("@groupid", gameEntity.groupid),
					    new SqlParameter("@userID", gameEntity.userID),
					    new SqlParameter("@sort", gameEntity.sort),
					    new SqlParameter("@host", gameEntity.host),
					    new SqlParameter("@port", gameEntity.port),
                        new SqlParameter("@gameKEY", gameEntity.gameKEY),
                        new SqlParameter("@Currency", gameEntity.Currency),
                        new SqlParameter("@yuanbao", gameEntity.yuanbao),
                        new SqlParameter("@gamePath", gameEntity.gamePath),
                        new SqlParameter("@npcName", gameEntity.npcName),
                        new SqlParameter("@npcCoordinates", gameEntity.npcCoordinates),
                        new SqlParameter("@createDate",gameEntity.createDate),
                        new SqlParameter("@jfb",gameEntity.Jfb),
                        new SqlParameter("@name1",gameEntity.Name1),
                        new SqlParameter("@name2",gameEntity.Name2),
                        new SqlParameter("@address1",gameEntity.Address1),
                        new SqlParameter("@address2",gameEntity.Address2),
                         new SqlParameter("@TempletID",gameEntity.TempletID)

                    };

                return DAL.ExecuteNonQueryIdentity(strbCmd.ToString(), parameters);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// 根据游戏id修改游戏
        /// </summary>
        /// <param name="gameEntity">游戏实体对象</param>
        public static int UpdateData(GameInfoModel gameEntity)
        {
            try
            {
                // Matches on id alone, unlike DeleteData, UpdateGameGroupID and UpdateSort, which
                // also require the owner. It overwrites every listed column, so the model must
                // carry all current values; createDate and sort are not in the SET list and keep
                // their stored values.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("update games set ");
                strbCmd.Append("gameName=@gameName,");
                strbCmd.Append("gameType=@gameType,");
                strbCmd.Append("groupid=@groupid,");
                strbCmd.Append("userID=@userID,");
                strbCmd.Append("host=@host,");
                strbCmd.Append("port=@port,");
                strbCmd.Append("gameKEY=@gameKEY,");
                strbCmd.Append("Currency=@Currency,");
                strbCmd.Append("npcName=@npcName,");
                strbCmd.Append("npcCoordinates=@npcCoordinates,");
                strbCmd.Append("yuanbao=@yuanbao,");
                strbCmd.Append("gamePath=@gamePath, ");
                strbCmd.Append("version=@version, ");
               
                strbCmd.Append("jfb=@jfb, ");
                strbCmd.Append("name1=@name1, ");
                strbCmd.Append("name2=@name2, ");
                strbCmd.Append("address1=@address1, ");
                strbCmd.Append("address2=@address2, ");
                strbCmd.Append("TempletID=@TempletID");
                strbCmd.Append(" where id=@id ");
            

                // The order of this array, not the order of the SET list, fixes the indexes used
                // below; adding a parameter means checking every later index.
                SqlParameter[] parameters =  {
					new SqlParameter("@id", SqlDbType.Int,4),
                    new SqlParameter("@gameName", SqlDbType.VarChar,50),
                    new SqlParameter("@gameType", SqlDbType.Int,4),
                    new SqlParameter("@userID",SqlDbType.Int,4),
                    new SqlParameter("@sort",SqlDbType.Int,4),
					new SqlParameter("@host",SqlDbType.VarChar,200),
                    new SqlParameter("@Currency",SqlDbType.VarChar,50),
					new SqlParameter("@yuanbao",SqlDbType.Int,4),
                    new SqlParameter("@gamePath",SqlDbType.VarChar,200),
                    new SqlParameter("@groupid",SqlDbType.VarChar,2000),

                     new SqlParameter("@npcName",SqlDbType.VarChar,700),
                    new SqlParameter("@version",SqlDbType.Int,4),
                    new SqlParameter("@port",SqlDbType.Int,4),
                    new SqlParameter("@gameKEY",SqlDbType.VarChar,700),
                    new SqlParameter("@jfb",SqlDbType.Int,4),

                        new SqlParameter("@name1",SqlDbType.VarChar,700),
                     new SqlParameter("@name2",SqlDbType.VarChar,700),
                     new SqlParameter("@address1", SqlDbType.VarChar, 700),
                     new SqlParameter("@address2",SqlDbType.VarChar,700),
                    new SqlParameter("@TempletID",SqlDbType.Int),
                    new SqlParameter("@npcCoordinates",SqlDbType.VarChar,700)
                                      
				};

                // Each index must match the array above, for example 0 is @id, 9 is @groupid and
                // 20 is @npcCoordinates; a shifted index would bind a value to the wrong column or
                // fail on its type.
                parameters[0].Value = gameEntity.id;
                parameters[1].Value = gameEntity.gameName;
                parameters[2].Value = gameEntity.gameType;
                parameters[3].Value = gameEntity.userID;
                parameters[4].Value = gameEntity.sort;
                parameters[5].Value = gameEntity.host;
                parameters[6].Value = gameEntity.Currency;
                parameters[7].Value = gameEntity.yuanbao;
                parameters[8].Value = gameEntity.gamePath;
                parameters[9].Value = gameEntity.groupid;
                parameters[10].Value = gameEntity.npcName;
                parameters[11].Value = gameEntity.Version;
                parameters[12].Value = gameEntity.port;
                parameters[13].Value = gameEntity.gameKEY;
                parameters[14].Value = gameEntity.Jfb;

                parameters[15].Value = gameEntity.Name1;
                parameters[16].Value = gameEntity.Name2;
                parameters[17].Value = gameEntity.Address1;
                parameters[18].Value = gameEntity.Address2;

                parameters[19].Value = gameEntity.TempletID;
                parameters[20].Value = gameEntity.npcCoordinates;
                                      
                  

                return DAL.ExecuteNonQuery(strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 更新分组游戏
        /// </summary>
        public static int UpdateGameGroupID(GameInfoModel gameEntity)
        {
            try
            {
                // Replaces the game's whole groupid list, so callers adding or removing one group
                // must send the full new list with its surrounding commas for the LIKE matches
                // elsewhere to keep working.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("update games set ");
                strbCmd.Append("groupid=@groupid ");
                strbCmd.Append(" where id=@id and userID=@userID ");
                SqlParameter[] parameters = {
                    new SqlParameter("@id", SqlDbType.Int,4),
                                         new SqlParameter("@userID", SqlDbType.Int,4),
                                     new SqlParameter("@groupid", SqlDbType.VarChar,2000)	
                                        };
                // id and userID must both match, so a game owned by another user is not changed.
                parameters[0].Value = gameEntity.id;
                parameters[1].Value = gameEntity.userID;
                parameters[2].Value = gameEntity.groupid;

                return DAL.ExecuteNonQuery(strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 更新排序
        /// </summary>
        public static int UpdateSort(GameInfoModel gameEntity)
        {
            try
            {
                // Sets the value that every list query here sorts by in descending order, so a
                // larger sort puts the game earlier; as in DeleteData, the owner must match.
                StringBuilder strbCmd = new StringBuilder();
                strbCmd.Append("update games set ");
                strbCmd.Append("sort=@sort ");
                strbCmd.Append(" where id=@id and userID=@userid");
                SqlParameter[] parameters = {
                    new SqlParameter("@id", SqlDbType.Int,4),
                                         new SqlParameter("@sort", SqlDbType.Int,4) ,
                                         new SqlParameter("@userid", SqlDbType.Int,4)	};
                // Indexes follow the array above: 0 is @id, 1 is @sort and 2 is @userid.
                parameters[0].Value = gameEntity.id;
                parameters[1].Value = gameEntity.sort;
                parameters[2].Value = gameEntity.userID;
                return DAL.ExecuteNonQuery(strbCmd.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
