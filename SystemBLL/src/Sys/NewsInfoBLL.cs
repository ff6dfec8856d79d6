/*
 * Reads and writes news items for agents. Each news row is joined to newstype for its type name
 * and, in most list queries, to agent for the agent name. Delete, insert and update pass their
 * values to DAL as SqlParameters. The list methods instead build their where clause by appending
 * one condition, ending in "and", for each non-zero filter field, then close it with 1=1 so the
 * clause is valid whichever filters are present. In the agent filter, an item is shown when it
 * belongs to that agent or its status is 1.
 */
using System;
using System.Data;
using SystemDAL;
using System.Data.SqlClient;


namespace SystemBLL.Sys
{
	/// <summary>
	/// NewsInfo数据访问类
	/// </summary>
	public class NewsInfoBLL
	{
		/// <summary>
		/// 删除NewsInfo
		/// </summary>
		/// <param name="newsEntity">参数对象</param>
		public static int DeleteData(SystemModel.Sys.NewsInfoModel newsEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				strSql.Append("delete from news ");
				// Both newsID and agentID must match, so an item is removed only through the agent
				// that owns it. A mismatched pair deletes nothing.
				strSql.Append(" where newsID=@newsID and agentID=@agentID ");
				SqlParameter[] Parameters ={
											   new SqlParameter("@newsID", newsEntity.newsID),
											  new SqlParameter("@agentID", newsEntity.agentID)};
				return DAL.ExecuteNonQuery(strSql.ToString(), Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			} 
		}

        public static DataSet GetAdminList(SystemModel.Sys.NewsInfoModel newsEntity)
        {
            try
            {

                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                // No agentName column here, since this query does not join the agent table.
                strSql.Append("select newsID,agentID,status,typeID,type,title,content,auther,time ");
                strSql.Append(" from  news a inner join newstype b on a.typeID=b.id  where ");
                // A newsID of 0 means no filter, while a non-zero id narrows the result to that
                // item.
                if (newsEntity.newsID != 0)
                {
                    strSql.AppendFormat(" newsID={0} and ", newsEntity.newsID);
                }
                if (newsEntity.typeID != 0)
                {
                    strSql.AppendFormat(" typeID={0} and ", newsEntity.typeID);
                }
                // The agent condition is always written with 0 rather than newsEntity.agentID, so
                // the result is items with agentID 0 plus every item with status 1.
                strSql.AppendFormat(" (agentID={0} or status=1)  and ",0 );
                strSql.Append("  1=1 order by time desc ");

                // ExecuteDataSet is called without parameters because every value is already
                // written into the SQL text.
                return DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		/// <summary>
		/// 获得代理或总代理的公告NewsInfo
		/// </summary>
		public static DataSet GetList(SystemModel.Sys.NewsInfoModel newsEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				// PageSize follows top and caps the row count. Rows are still ordered newest first
				// by time.
				strSql.Append("select top "+newsEntity.PageSize+" newsID,agentID,agentName,status,typeID,type,title,content,auther,time ");
				// The left join keeps news whose agentID has no agent row, with agentName null.
				strSql.Append(" from  news a inner join newstype b on a.typeID=b.id  left join agent c on a.agentID=c.id  where ");
				if (newsEntity.newsID != 0)
				{
					strSql.AppendFormat(" newsID={0} and ",newsEntity.newsID);
				}
				if (newsEntity.typeID != 0)
				{
					strSql.AppendFormat(" typeID={0} and ", newsEntity.typeID);
				}
				// When agentID is 0, no agent condition is added, and items of every agent and
				// status are returned.
				if (newsEntity.agentID != 0)
				{
					// For example, with newsID 0, typeID 2 and agentID 7, the clause becomes:
					// where (typeID=2) and (agentID=7 or status=1) and 1=1 order by time desc.
					strSql.AppendFormat(" (agentID={0} or status=1)  and ", newsEntity.agentID);					
				}
				strSql.Append("  1=1 order by time desc ");
                return DAL.ExecuteDataSet(strSql.ToString());
			}
			catch (Exception ex)
			{
				throw ex;			
			} 
             
		}

        /// <summary>
        /// 获得代理或总代理的公告NewsInfo
        /// </summary>
        public static DataSet GetListNews(SystemModel.Sys.NewsInfoModel newsEntity)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                // Same filters as GetList but with no top, so every matching row is returned.
                strSql.Append("select newsID,agentID,agentName,status,typeID,type,title,content,auther,time ");
                strSql.Append(" from  news a inner join newstype b on a.typeID=b.id  left join agent c on a.agentID=c.id  where ");
                if (newsEntity.newsID != 0)
                {
                    strSql.AppendFormat(" newsID={0} and ", newsEntity.newsID);
                }
                if (newsEntity.typeID != 0)
                {
                    strSql.AppendFormat(" typeID={0} and ", newsEntity.typeID);
                }
                if (newsEntity.agentID != 0)
                {
                    strSql.AppendFormat(" (agentID={0} or status=1)  and ", newsEntity.agentID);
                }
                strSql.Append("  1=1 order by time desc ");
                return DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获得代理或总代理的公告NewsInfo
        /// </summary>
        public static DataSet GetListNews( SystemModel.Sys.NewsInfoModel newsEntity,int numb)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                // numb replaces PageSize as the row cap, so numb 5 returns the five newest
                // matching items.
                strSql.Append("select top  "+numb+"  newsID,agentID,agentName,status,typeID,type,title,content,auther,time ");
                strSql.Append(" from  news a inner join newstype b on a.typeID=b.id  left join agent c on a.agentID=c.id  where ");
                if (newsEntity.newsID != 0)
                {
                    strSql.AppendFormat(" newsID={0} and ", newsEntity.newsID);
                }
                if (newsEntity.typeID != 0)
                {
                    strSql.AppendFormat(" typeID={0} and ", newsEntity.typeID);
                }
                if (newsEntity.agentID != 0)
                {
                    strSql.AppendFormat(" (agentID={0} or status=1)  and ", newsEntity.agentID);
                }
                strSql.Append("  1=1 order by time desc ");
                return DAL.ExecuteDataSet(strSql.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

		/// <summary>
		/// 填加NewsInfo
		/// </summary>
		/// <param name="newsEntity">参数对象</param>
		public static int InsertData(SystemModel.Sys.NewsInfoModel newsEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				strSql.Append("insert into news(");
				strSql.Append("agentID,status,typeID,title,content,auther,time)");
				strSql.Append(" values (");
				strSql.Append("@agentID,@status,@typeID,@title,@content,@auther,@time)");
				strSql.Append(";select @@IDENTITY");
                // Every column value comes from newsEntity. time is stored as given rather than
                // read from the database clock.
                SqlParameter[] Parameters ={
											   new SqlParameter("@agentID", newsEntity.agentID),
											  new SqlParameter("@status", newsEntity.status),
											  new SqlParameter("@typeID", newsEntity.typeID),
											  new SqlParameter("@title", newsEntity.title),
											  new SqlParameter("@content", newsEntity.content),
											  new SqlParameter("@auther", newsEntity.auther),
											  new SqlParameter("@time", newsEntity.time)};
				return DAL.ExecuteNonQuery(strSql.ToString(),Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			}            
		}
		/// <summary>
		/// 更新NewsInfo
		/// </summary>
		/// <param name="newsEntity">参数对象</param>
		public static int UpdateData(SystemModel.Sys.NewsInfoModel newsEntity)
		{
			try
			{
				System.Text.StringBuilder strSql=new System.Text.StringBuilder();
				strSql.Append("update news set ");
				strSql.Append("agentID=@agentID,");
				strSql.Append("status=@status,");
				strSql.Append("typeID=@typeID,");
				strSql.Append("title=@title,");
				strSql.Append("content=@content,");
				strSql.Append("auther=@auther,");
				strSql.Append("time=@time");
				// Rows are found by newsID alone, and agentID is among the columns overwritten, so
				// an update can move an item to another agent. Unlike DeleteData, the agent is not
				// checked.
				strSql.Append(" where newsID=@newsID ");
                // The array order differs from the SQL text, but SqlParameters are matched by
                // name, so the order does not matter.
                SqlParameter[] Parameters ={
											  new SqlParameter("@agentID", newsEntity.agentID),
											  new SqlParameter("@status", newsEntity.status),
											  new SqlParameter("@newsID", newsEntity.newsID),
											  new SqlParameter("@typeID", newsEntity.typeID),
											  new SqlParameter("@title", newsEntity.title),
											  new SqlParameter("@content", newsEntity.content),
											  new SqlParameter("@auther", newsEntity.auther),
											  new SqlParameter("@time", newsEntity.time)};
				return DAL.ExecuteNonQuery(strSql.ToString(),Parameters);
			}
			catch (Exception ex)
			{
				throw ex;			
			}
		}
	}
}
