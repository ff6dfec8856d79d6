/*
 * Stores and reads complaint messages in the messageboard table, one row per message with an
 * identity id, area, game name, account, QQ, complaint type, description, time, IP, state and
 * owning userid. Every method is static and calls the DAL class with parameterised SQL, except
 * GetMessageList, which appends caller-given text as its WHERE clause. The state column drives the
 * read flow: GetMessageListNum_NoRead counts state 0 or NULL as unread, GetSwithMessageBoardState
 * reports NULL as 0, and SwitchMessageBoard writes a new state. Methods that take a userid, such
 * as the two-argument DeleteMessage and GetUserMessageDS, act only on that user's rows.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Messageboard;
namespace SystemBLL.Messageboard
{
	/// <summary>
	/// 数据访问类:MessageboardBLL
	/// </summary>
    [Serializable]
	public class MessageboardBLL
	{
		#region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static int AddMessage(MessageboardModel messagemodel)
        {
             StringBuilder strSql=new StringBuilder();
             strSql.Append("insert into [messageboard] (");
             strSql.Append("gameareaid,gamename,gamepassport,QQ,complaintstype,detaileddescription,messagetime,userip,state,userid)");
             strSql.Append(" values (");
             strSql.Append("@gameareaid,@gamename,@gamepassport,@QQ,@complaintstype,@detaileddescription,@messagetime,@userip,@state,@userid)");
             // Inserts every field except id; select @@IDENTITY in the same batch hands back the
             // id this insert produced.
             strSql.Append(";select @@IDENTITY");
            
            // Parameters are declared with their SQL types and filled by index below: index 0 is
            // @gameareaid through index 9 @userid, so reordering this array means changing every
            // assignment too.
            SqlParameter[] parameters = {
					new SqlParameter("@gameareaid", SqlDbType.Int,4),
					new SqlParameter("@gamename", SqlDbType.VarChar,50),
					new SqlParameter("@gamepassport", SqlDbType.VarChar,50),
					new SqlParameter("@QQ", SqlDbType.VarChar,50),
					new SqlParameter("@complaintstype", SqlDbType.VarChar,50),
					new SqlParameter("@detaileddescription", SqlDbType.NText),
					new SqlParameter("@messagetime", SqlDbType.VarChar,50),
					new SqlParameter("@userip", SqlDbType.VarChar,50),
					new SqlParameter("@state", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4)};
					

					//------形式参数赋值开始------
                    parameters[0].Value = messagemodel.gameareaid;
                    parameters[1].Value = messagemodel.gamename;
                    parameters[2].Value = messagemodel.gamepassport;
                    parameters[3].Value = messagemodel.QQ;
                    parameters[4].Value = messagemodel.complaintstype;
                    parameters[5].Value = messagemodel.detaileddescription;
                    parameters[6].Value = messagemodel.messagetime;
                    parameters[7].Value = messagemodel.userip;
                    parameters[8].Value = messagemodel.state;
                    parameters[9].Value = messagemodel.userid;
					//------形式参数赋值结束------
					

            //执行SQL语句添加
            object newId = DAL.ExecuteNonQueryIdentity(strSql.ToString(), parameters);
            // A null result maps to 0, meaning no id; any other value goes through
            // Convert.ToInt32.
            if (newId == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(newId);
            }
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public static bool DeleteMessage(int id)
        {
            
            // Deletes by id alone, with no owner check; returns true only when ExecuteNonQuery's
            // result is above 0.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from [messageboard] ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
            
        }
        /// <summary>
        /// 删除指定用户的一条数据
        /// </summary>
        public static bool DeleteMessage(int id,int userid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from [messageboard] ");
            // The owner check lives in the WHERE clause: an id owned by another userid matches no
            // row, so the call returns false and leaves that row in place.
            strSql.Append(" where id=@id and userid=@userid");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
                    new SqlParameter("@userid",SqlDbType.Int,4)
                                        };
            parameters[0].Value = id;
            parameters[1].Value = userid;

            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;

        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public static bool ExistsMessage(int id)
         {
             StringBuilder strSql = new StringBuilder();
             strSql.Append("select count(1) from [messageboard]");
             strSql.Append(" where id=@id ");
             SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
             parameters[0].Value = id;

             // The count comes back as an object, is turned to text and parsed; a count of 0 gives
             // false and any higher count true.
             return int.Parse(DAL.ExecuteScalar(strSql.ToString(), parameters).ToString()) > 0;
            
        }

        /// <summary>
        /// 后台查看投诉类型
        /// </summary>
        public static DataSet GetMessageList(string strWhere)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [messageboard] ");
				// A blank or whitespace-only strWhere returns the whole table; otherwise the text
				// follows where verbatim, so it must be complete condition text, and a null
				// strWhere throws on Trim.
				if(strWhere.Trim()!="")
				{
					strSql.Append(" where "+strWhere);
				}
            return DAL.ExecuteDataSet(strSql.ToString());
        }


        /// <summary>
        /// 前台查看投诉类型
        /// </summary>
        public static DataSet GetMessageListDS(MessageboardModel messagemodel) 
        {
        
            StringBuilder strSql = new StringBuilder();
            // id is aliased to mid in this result, so callers must read the key from the mid
            // column.
            strSql.Append("select id as mid,gameareaid,gamename,gamepassport,QQ,complaintstype,detaileddescription,messagetime,userip,state,userid ");
            strSql.Append(" FROM [messageboard] where ");

            // Each filter is added only when its model field holds a non-default value, and each
            // ends in and; the closing 1=1 absorbs the last and, so with no filters the clause is
            // just where 1=1.
            if (messagemodel.gameareaid != 0)
            {
                strSql.Append(" gameareaid=@gameareaid and ");
            }
            if (!string.IsNullOrEmpty(messagemodel.userip))
            {
                strSql.Append(" userip=@userip and ");
            }
            // State filters only for values below 2, so a model with state 0 or 1 restricts by
            // state, while 2 or more lists messages of every state.
            if (messagemodel.state < 2)
            {
                strSql.Append(" state=@state and ");
            }
            if (messagemodel.userid != 0)
            {
                strSql.Append("userid=@userid and ");
            }

            // Worked case: gameareaid 3, empty userip, state 0 and userid 0 give where
            // gameareaid=@gameareaid and state=@state and 1=1 order by messagetime desc.
            strSql.Append(" 1=1 order by messagetime desc");


            // All four parameters are always attached, even when their condition was left out of
            // the text; only those named in the WHERE clause filter rows.
            SqlParameter[] parameters = {
					new SqlParameter("@gameareaid", SqlDbType.Int,4),
					new SqlParameter("@userip", SqlDbType.VarChar,50),
					new SqlParameter("@state", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4)};

            parameters[0].Value = messagemodel.gameareaid;
            parameters[1].Value = messagemodel.userip;
            parameters[2].Value = messagemodel.state;
            parameters[3].Value = messagemodel.userid;

            return DAL.ExecuteDataSet(strSql.ToString(),parameters);

        }

        /// <summary>
        /// 获取指定用户的待查看投诉
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static int GetMessageListNum_NoRead(int userid) 
        {
            // A NULL state is counted together with 0, in line with GetSwithMessageBoardState,
            // which also reports NULL as 0.
            string strSql = "SELECT count(*) FROM messageboard WHERE (state = 0 or state is null) AND userID =@userID ";

            SqlParameter[] parameters = { new SqlParameter("@userID", SqlDbType.Int, 4) };
            parameters[0].Value = userid;

            object count= DAL.ExecuteScalar(strSql,parameters);
            // A null scalar maps to 0; otherwise the count's text is parsed to an int.
            if (count == null)
            {
                return 0;
            }
            else
            {
                return int.Parse(count.ToString());
            }
        }




		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static MessageboardModel GetMessageModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,gameareaid,gamename,gamepassport,QQ,complaintstype,detaileddescription,messagetime,userip,state,userid ");
			strSql.Append(" FROM [messageboard] ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DataSet ds=DAL.ExecuteDataSet(strSql.ToString(),parameters);
            MessageboardModel messagemodel = new MessageboardModel();
			// With no matching row the method returns null rather than an empty model, so callers
			// must check for null.
			if(ds.Tables[0].Rows.Count>0)
			{
                // A DBNull column yields an empty string from ToString, so each of these checks
                // skips NULL columns and leaves the model's own value for that field unchanged.
                if (ds.Tables[0].Rows[0]["id"] != null && ds.Tables[0].Rows[0]["id"].ToString() != "")
				{
                    messagemodel.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
                if (ds.Tables[0].Rows[0]["gameareaid"] != null && ds.Tables[0].Rows[0]["gameareaid"].ToString() != "")
				{
                    messagemodel.gameareaid = int.Parse(ds.Tables[0].Rows[0]["gameareaid"].ToString());
				}
                if (ds.Tables[0].Rows[0]["gamename"] != null && ds.Tables[0].Rows[0]["gamename"].ToString() != "")
				{
                    messagemodel.gamename = ds.Tables[0].Rows[0]["gamename"].ToString();
				}
                if (ds.Tables[0].Rows[0]["gamepassport"] != null && ds.Tables[0].Rows[0]["gamepassport"].ToString() != "")
				{
                    messagemodel.gamepassport = ds.Tables[0].Rows[0]["gamepassport"].ToString();
				}
                if (ds.Tables[0].Rows[0]["QQ"] != null && ds.Tables[0].Rows[0]["QQ"].ToString() != "")
				{
                    messagemodel.QQ = ds.Tables[0].Rows[0]["QQ"].ToString();
				}
                if (ds.Tables[0].Rows[0]["complaintstype"] != null && ds.Tables[0].Rows[0]["complaintstype"].ToString() != "")
				{
                    messagemodel.complaintstype = ds.Tables[0].Rows[0]["complaintstype"].ToString();
				}
                if (ds.Tables[0].Rows[0]["detaileddescription"] != null && ds.Tables[0].Rows[0]["detaileddescription"].ToString() != "")
				{
                    messagemodel.detaileddescription = ds.Tables[0].Rows[0]["detaileddescription"].ToString();
				}
                if (ds.Tables[0].Rows[0]["messagetime"] != null && ds.Tables[0].Rows[0]["messagetime"].ToString() != "")
				{
                    messagemodel.messagetime = ds.Tables[0].Rows[0]["messagetime"].ToString();
				}
                if(ds.Tables[0].Rows[0]["userip"] != null && ds.Tables[0].Rows[0]["userip"].ToString() != "")
				{
                    messagemodel.userip= ds.Tables[0].Rows[0]["userip"].ToString();
				}
                if (ds.Tables[0].Rows[0]["state"] != null && ds.Tables[0].Rows[0]["state"].ToString() != "")
				{
                    messagemodel.state = int.Parse(ds.Tables[0].Rows[0]["state"].ToString());
				}
                if (ds.Tables[0].Rows[0]["userid"] != null && ds.Tables[0].Rows[0]["userid"].ToString() != "")
				{
                    messagemodel.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
				}
				
				return messagemodel;
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetOneMessageDS(int id)
        {
            // Returns the same columns as GetMessageModel but as a raw DataSet, with the key under
            // id rather than the mid alias used by the list queries.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select id,gameareaid,gamename,gamepassport,QQ,complaintstype,detaileddescription,messagetime,userip,state,userid ");
            strSql.Append(" FROM [messageboard] ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
                new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;
             

            return DAL.ExecuteDataSet(strSql.ToString(),parameters);
        }

        /// <summary>
        /// 根据区获得数据列表
        /// </summary>
        public static DataSet GetServerMessageDS(int gameareaid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,gameareaid,gamename,gamepassport,QQ,complaintstype,detaileddescription,messagetime,userip,state,userid ");
            strSql.Append(" FROM [messageboard] ");
            // Lists one area's messages; the query has no order by, so row order is whatever the
            // database returns.
            strSql.Append(" where gameareaid=@gameareaid ");
            SqlParameter[] parameters = {
					new SqlParameter("@gameareaid", SqlDbType.Int,4)			};
            parameters[0].Value = gameareaid;

            return DAL.ExecuteDataSet(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 修改投诉类型的状态(包括已查看、已删除)
        /// </summary>
        public static bool SwitchMessageBoard(int id, int Switch)
        {

            StringBuilder strSql = new StringBuilder();
            // Sets state to the Switch value for one id; returns false when no row has that id.
            strSql.Append("update messageboard set state=@state where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@state", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = Switch;
            parameters[1].Value = id;
            
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
            

        }


        /// <summary>
        /// Reads one message's state: 0 when no row exists, 0 when the column is NULL or empty,
        /// otherwise the stored number.
        /// </summary>
        public static int GetSwithMessageBoardState(int id)
        {
            string strSql = "select state from messageboard where id=@id";

            SqlParameter[] parameters = { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;

            DataSet ds = DAL.ExecuteDataSet(strSql,parameters);
            // Stays 0 and is returned when the query finds no row for the id.
            int state =0;
            if (ds.Tables[0].Rows.Count>0)
            {
            if(string.IsNullOrEmpty(ds.Tables[0].Rows[0]["state"].ToString()))
            {
                return 0;//0是未阅
            }else
            {
                return int.Parse(ds.Tables[0].Rows[0]["state"].ToString());
            }
            }
            return state;
        }

        /// <summary>
        /// 获取指定用户的投诉列表
        /// </summary>
        public static DataSet GetUserMessageDS(int userID)
        {
            StringBuilder strSql = new StringBuilder();
            // Same columns and mid alias as GetMessageListDS, limited to one userID and sorted by
            // messagetime descending.
            strSql.Append("SELECT id as mid,gameareaid,gamename,gamepassport,QQ,complaintstype,detaileddescription,messagetime,userip,state,userid from  messageboard WHERE userID=@userID order by messagetime desc");
            SqlParameter[] parameters = {
					new SqlParameter("@userID", SqlDbType.Int,4)			};
            parameters[0].Value = userID;

            return DAL.ExecuteDataSet(strSql.ToString(), parameters);
        }



		/// <summary>
		/// 修改一条数据
		/// </summary>
        public static bool UpdateMessage(MessageboardModel messagemodel)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Overwrites every column of the row with that id, including state and userid, so the
			// model must be fully filled first or those columns take whatever the model holds.
			strSql.Append("update [messageboard] set ");
			strSql.Append("gameareaid=@gameareaid,");
			strSql.Append("gamename=@gamename,");
			strSql.Append("gamepassport=@gamepassport,");
			strSql.Append("QQ=@QQ,");
			strSql.Append("complaintstype=@complaintstype,");
			strSql.Append("detaileddescription=@detaileddescription,");
			strSql.Append("messagetime=@messagetime,");
			strSql.Append("userip=@userip,");
			strSql.Append("state=@state,");
			strSql.Append("userid=@userid");
			strSql.Append(" where id=@id ");
			// Index 10 is @id, the row key; indexes 0 to 9 follow the same order as in AddMessage.
			SqlParameter[] parameters = {
					new SqlParameter("@gameareaid", SqlDbType.Int,4),
					new SqlParameter("@gamename", SqlDbType.VarChar,50),
					new SqlParameter("@gamepassport", SqlDbType.VarChar,50),
					new SqlParameter("@QQ", SqlDbType.VarChar,50),
					new SqlParameter("@complaintstype", SqlDbType.VarChar,50),
					new SqlParameter("@detaileddescription", SqlDbType.NText),
					new SqlParameter("@messagetime", SqlDbType.VarChar,50),
					new SqlParameter("@userip", SqlDbType.VarChar,50),
					new SqlParameter("@state", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			
			parameters[0].Value = messagemodel.gameareaid;
            parameters[1].Value = messagemodel.gamename;
            parameters[2].Value = messagemodel.gamepassport;
            parameters[3].Value = messagemodel.QQ;
            parameters[4].Value = messagemodel.complaintstype;
            parameters[5].Value = messagemodel.detaileddescription;
            parameters[6].Value = messagemodel.messagetime;
            parameters[7].Value = messagemodel.userip;
            parameters[8].Value = messagemodel.state;
            parameters[9].Value = messagemodel.userid;
            parameters[10].Value = messagemodel.id;
			
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
            
		}
		#endregion  BasicMethod
	}
}
