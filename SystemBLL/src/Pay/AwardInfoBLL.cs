/*
 * Reads and writes rows of the award table, where each row ties a game (gameID) and a paylist item
 * (pid) to a jiangli value. Each method builds one parameterised SQL statement and passes it to
 * DAL, returning whatever DAL gives back. Rows are found in one of two ways: directly by gameID
 * plus pid, or through a user. In the user case, a subquery joining users to games on userID
 * selects the games owned by @userID, so the change reaches that pid's row in each of those games.
 * GetAwardInfo reads from the paylist side and fills in jiangli where an award row exists.
 */
using System;
using System.Data;
using SystemDAL;
using System.Data.SqlClient;


namespace SystemBLL.Pay
{
    /// <summary>
    /// AwardInfo数据访问类
    /// </summary>
    public class AwardInfoBLL
    {
        /// <summary>
        /// 删除比赛奖励数据
        /// </summary>
        /// <param name="awardEntity">参数对象</param>
        public static int DeleteAwardData(SystemModel.Game.AwardModel awardEntity)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                strSql.Append("delete from award ");
                // The subquery yields every game whose userID equals @userID and that has a
                // matching users row. For a user with three games, this pid's award row is removed
                // from all three.
                strSql.Append(" where gameID in(select  b.id  from users a inner join games b on a.id=b.userID where a.id=@userID)  ");
                strSql.Append(" and pid=@pid ");
                SqlParameter[] Parameters ={
											   new SqlParameter("@userID", awardEntity.userID),
											  
											  new SqlParameter("@pid", awardEntity.pid)};
                return DAL.ExecuteNonQuery(strSql.ToString(), Parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// 删除AwardInfo
		/// </summary>
		/// <param name="awardEntity">参数对象</param>
		public static int DeleteData(SystemModel.Game.AwardModel awardEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				strSql.Append("delete from award ");
				// Unlike DeleteAwardData, this touches only the one game given by gameID, still
				// limited to the one pid.
				strSql.Append(" where gameID=@gameID ");
                strSql.Append(" and pid=@pid ");
				SqlParameter[] Parameters ={
											   new SqlParameter("@gameID", awardEntity.gameID),
											  
											  new SqlParameter("@pid", awardEntity.pid)};
				return DAL.ExecuteNonQuery(strSql.ToString(),Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			}
		}
		/// <summary>
		/// 是否存在AwardInfo
		/// </summary>
		/// <param name="awardEntity">参数对象</param>
		public static bool Exists(SystemModel.Game.AwardModel awardEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				// DAL.Exists decides from this select whether a row exists for the gameID and pid
				// pair. Only whether rows come back matters, not which columns are selected.
				strSql.Append("select * from award where ");
				strSql.Append("  gameID=@gameID and");
                strSql.Append("  pid=@pid ");
				SqlParameter[] Parameters ={
											   new SqlParameter("@gameID", awardEntity.gameID),
											  
											  new SqlParameter("@pid", awardEntity.pid)};
				return DAL.Exists(strSql.ToString(),Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			}
		}
        /// <summary>
        /// 奖励信息
        /// </summary>
        /// <param name="awardEntity">参数对象</param>
        public static DataSet GetAwardInfo(SystemModel.Game.AwardModel awardEntity)
        {

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The left join keeps every qualifying paylist row even when no award row matches its
            // id, so jiangli comes back null for items with no award set.
            strSql.Append("select id,pname,jiangli,remark from paylist a left join  (select pid,jiangli from award where  ");
            // top 1 picks a single game of the user. Awards of the user's other games therefore do
            // not appear here, although DeleteAwardData and UpdateDataAwardInfo act on all of
            // them.
            strSql.Append(" gameid in(select  top 1 b.id  from users a inner join games b on a.id=b.userID where a.id=@userID) )  b on a.id=b.pid  ");
            // Only paylist rows with a non-empty, non-null parent are listed, highest sort first.
            strSql.Append("  where (parent!='' and parent is not null) order by sort desc  ");
            SqlParameter[] Parameters ={
                                           new SqlParameter("@userID", awardEntity.userID)};
            return DAL.ExecuteDataSet(strSql.ToString(), Parameters);
        }

		/// <summary>
		/// 填加AwardInfo
		/// </summary>
		/// <param name="awardEntity">参数对象</param>
		public static int InsertData(SystemModel.Game.AwardModel awardEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				strSql.Append("insert into award(");
				strSql.Append("gameID,pid,jiangli)");
				strSql.Append(" values (");
				strSql.Append("@gameID,@pid,@jiangli)");
				// The batch ends with select @@IDENTITY, so the identity value generated by the
				// insert is the batch's result, which is handed to DAL.ExecuteNonQueryIdentity.
				strSql.Append(";select @@IDENTITY");
                SqlParameter[] Parameters ={
											   new SqlParameter("@gameID", awardEntity.gameID),
											  
											  new SqlParameter("@pid", awardEntity.pid),
											  new SqlParameter("@jiangli", awardEntity.jiangli)};
				return DAL.ExecuteNonQueryIdentity(strSql.ToString(),Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			}            
		}
		/// <summary>
		/// 更新AwardInfo
		/// </summary>
		/// <param name="awardEntity">参数对象</param>
		public static int UpdateData(SystemModel.Game.AwardModel awardEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				strSql.Append("update award set ");
				// Only jiangli changes, with gameID and pid as the key. If no row matches the
				// pair, nothing is updated and no row is created, so InsertData must run first for
				// a new pair.
				strSql.Append("jiangli=@jiangli");
				strSql.Append(" where gameID=@gameID ");
                strSql.Append(" and pid=@pid ");
				SqlParameter[] Parameters ={
											   new SqlParameter("@gameID", awardEntity.gameID),											 
											  new SqlParameter("@pid", awardEntity.pid),
											  new SqlParameter("@jiangli", awardEntity.jiangli)};
				return DAL.ExecuteNonQuery(strSql.ToString(),Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			}
		}

        public static int UpdateDataAwardInfo(SystemModel.Game.AwardModel awardEntity)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                strSql.Append("update award set ");
                strSql.Append("jiangli=@jiangli");
                // This uses the same user-to-games subquery as DeleteAwardData, so jiangli is
                // written to this pid's row in every game of the user.
                strSql.Append(" where gameID in(select  b.id  from users a inner join games b on a.id=b.userID where a.id=@userID) ");
                strSql.Append(" and pid=@pid ");
                SqlParameter[] Parameters ={
											   new SqlParameter("@userID", awardEntity.userID),											 
											  new SqlParameter("@pid", awardEntity.pid),
											  new SqlParameter("@jiangli", awardEntity.jiangli)};
                return DAL.ExecuteNonQuery(strSql.ToString(), Parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
	}
}
