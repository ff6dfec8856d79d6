/*
 * Reads and writes rows of the SysGame table, where each row is keyed by the pair gameID and
 * userID and holds type, tableName, moneyField and accountField. Every method is static, builds a
 * parameterised SQL statement and hands it to the DAL class. Delete, lookup and update all match
 * on both key columns, so a row is touched only when both values agree. Each method catches any
 * exception and throws it again, so callers see database failures with their original exception
 * type.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Game;
namespace SystemBLL.Game
{
	/// <summary>
	/// 数据访问类:SysGame
	/// </summary>
	public class SysGameBLL
	{
		#region  ExtensionMethod

        /// <summary>
        /// 根据游戏编号和渠道编号删除配置
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static int DeleteData(SysGameModel gameEntity)
        {
            // Removes every row whose gameID and userID both equal the model's values and returns
            // whatever DAL.ExecuteNonQuery gives back; a key pair with no row deletes nothing.
            try
            {

                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from SysGame ");
                strSql.Append(" where gameID=@gameID and userID=@userID  ");
                SqlParameter[] parameters ={
					                       new SqlParameter("@gameID",gameEntity.gameID),
                                           new SqlParameter("@userID",gameEntity.userID)
                };

                return DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
       /// 是否存在
       /// </summary>
       /// <param name="gameID">游戏编号</param>
       /// <param name="userID">渠道编号</param>
       /// <returns></returns>
       public static bool Exists(string gameID, int userID)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select * from SysGame");
                // Takes the key as two plain arguments rather than a model; the query selects
                // whole rows and DAL.Exists decides the answer from that result.
                strSql.Append(" where userID=@userID and gameID=@gameID ");
                SqlParameter[] parameters ={
					                       new SqlParameter("@userID",userID),
                                           new SqlParameter("@gameID",gameID)
                };

                return DAL.Exists(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据游戏id获得相应的配置
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static DataSet GetList(SysGameModel gameEntity)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Returns id and the six stored columns for one key pair as a DataSet; the caller
                // reads the rows from its tables.
                strSql.Append("select id,userID,gameID,type,tableName,moneyField,accountField  ");
                strSql.Append(" FROM SysGame where ");

                // AppendFormat gets no arguments here and the text has no braces, so it behaves
                // exactly like Append.
                strSql.AppendFormat("gameID=@gameID and userID=@userID  ");

                SqlParameter[] parameters ={
					                       new SqlParameter("@gameID",gameEntity.gameID),
                                           new SqlParameter("@userID",gameEntity.userID)
                };
                return DAL.ExecuteDataSet(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 向数据库里插入数据
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static int InsertData(SysGameModel gameEntity)
        {
            try
            {
                StringBuilder strSql=new StringBuilder();
                strSql.Append("insert into SysGame(");
                // The column list and the values clause must stay in the same order; the
                // parameters themselves are matched by name, so their array order does not matter.
                strSql.Append("userID,gameID,type,tableName,moneyField,accountField)");
                strSql.Append(" values (");
                strSql.Append("@userID,@gameID,@type,@tableName,@moneyField,@accountField)");
                // select @@IDENTITY runs in the same batch as the insert, so
                // ExecuteNonQueryIdentity can return the id this insert generated.
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] parameters = {
					                         new SqlParameter("@userID",gameEntity.userID) ,           
					                         new SqlParameter("@gameID",gameEntity.gameID) ,            
					                         new SqlParameter("@type",gameEntity.type) ,          
					                         new SqlParameter("@tableName",gameEntity.tableName) ,            
					                         new SqlParameter("@moneyField",gameEntity.moneyField) ,          
					                         new SqlParameter("@accountField",gameEntity.accountField)                
                         };

                return DAL.ExecuteNonQueryIdentity(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 修改游戏配置
        /// </summary>
        /// <param name="gameEntity"></param>
        /// <returns></returns>
        public static int UpdateData(SysGameModel gameEntity)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Only type, tableName, moneyField and accountField are rewritten; gameID and
                // userID serve only to find the row, so changing a key needs DeleteData followed
                // by InsertData.
                strSql.Append("update SysGame set ");
                strSql.Append("type=@type,");
                strSql.Append("tableName=@tableName,");
                strSql.Append("moneyField=@moneyField,");
                strSql.Append("accountField=@accountField");
                strSql.Append(" where gameID=@gameID and userID=@userID ");
                SqlParameter[] parameters = {
					                        new SqlParameter("@userID",gameEntity.userID) ,           
					                        new SqlParameter("@gameID",gameEntity.gameID) ,            
					                        new SqlParameter("@type",gameEntity.type) ,          
					                        new SqlParameter("@tableName",gameEntity.tableName) ,            
					                        new SqlParameter("@moneyField",gameEntity.moneyField) ,          
					                        new SqlParameter("@accountField",gameEntity.accountField)                
                                        };

                return DAL.ExecuteNonQuery(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		#endregion  BasicMethod
	}
}
