/*
 * Static methods keep the groups table per user. Every groups read, update and delete filters on
 * userID as well as on the group id, so a row is touched only when it belongs to the given userID.
 * Each method builds one SQL statement, binds values through SqlParameter and hands it to DAL,
 * returning a count, a yes/no answer or a DataSet. ExistsIsGame is the one query against games: it
 * checks whether any game still lists a group id. No state is shared between calls.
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
    /// 分组数据逻辑类
    /// </summary>
    public class GroupsBLL
    {
        #region 删除数据--2014年11月30日
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="groupEntity"></param>
        /// <returns></returns>
        public static int DeleteData(GroupsModel groupEntity)
        {
            int result;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // "delete groups" without FROM is valid T-SQL. The row is removed only when both
                // id and userID match, so a wrong owner id deletes nothing.
                strSql.Append("delete groups ");
                strSql.Append(" where id=@id and userID=@userID ");
                // Parameters are created typed as 4-byte Int and given values afterwards by index,
                // so par[0] must stay @id and par[1] must stay @userID.
                SqlParameter[] par =
				{
					new SqlParameter("@id", SqlDbType.Int,4),
                    new SqlParameter("@userID",SqlDbType.Int,4)
				};
                par[0].Value = groupEntity.id;
                par[1].Value = groupEntity.userID;

                result = DAL.ExecuteNonQuery(strSql.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion

        #region 是否存在该记录----2014年11月30日

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="groupName">分组名称</param>
        /// <param name="userID">当前用户</param>
        /// <returns></returns>
        public static bool Exists(string groupName, int userID)
        {
            bool exists;
            try
            {


                StringBuilder str = new StringBuilder();
                str.Append("select id from groups");
                // Names are unique only within one user: the same groupName under a different
                // userID does not count as existing.
                str.Append(" where groupName=@groupName and userID=@userID ");

                SqlParameter[] par =
                    {
                        new SqlParameter("@groupName", groupName),
                        new SqlParameter("@userID",userID)
                    };

                exists = DAL.Exists(str.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return exists;

        }

        #endregion

        #region 是否存在该记录（判断游戏的分组是否存在）----2014年12月8日

        /// <summary>
        /// 是否存在该记录（判断游戏的分组是否存在）
        /// </summary>
        /// <param name="groupid">当前分组id</param>
        /// <returns></returns>
        public static bool ExistsIsGame(int groupid)
        {
            bool exists;
            try
            {
                StringBuilder str = new StringBuilder();
                str.Append("select id from games ");
                // games.groupid holds a comma-separated list, and the integer is cast to
                // varchar(20) to join the string pattern. Wrapping the id in commas makes 5 match
                // ",3,5,9," but not ",15," or ",55,". An id matches only when commas stand on both
                // sides of it, so a list entry with no comma before or after it is not found.
                str.Append(" where groupid like '%,' + cast(@groupid as varchar(20)) + ',%'");

                // The trailing comma inside the initializer is allowed by C# and adds no element.
                SqlParameter[] par =
                    {
                        new SqlParameter("@groupid", groupid),
                    
                    };

                exists = DAL.Exists(str.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return exists;
        }

        #endregion

        #region 获得数据列表--2014年11月30日

        /// <summary>
        /// 获得数据列表，依照当前用户查询
        /// </summary>
        /// <param name="groupEntity"></param>
        /// <returns></returns>
        public static DataSet GetList(GroupsModel groupEntity)
        {
            DataSet ds;
            try
            {


                StringBuilder strSql = new StringBuilder();
                strSql.Append("select * ");
                // Always restricted to the given userID. An id of 0 lists all of that user's
                // groups; any other id narrows the result to that one group.
                strSql.Append(" FROM groups where userID=@userID");
                if (groupEntity.id != 0)
                {
                    strSql.Append(" and id=@id ");
                }
                // Groups with the highest sort value come first.
                strSql.Append(" order by sort desc ");

                // @id is bound even when its clause was not added; the statement just does not use
                // it then.
                SqlParameter[] par =
                {
                    new SqlParameter("@userID",SqlDbType.Int,4),
                    new SqlParameter("@id",SqlDbType.Int,4)
                };
                par[0].Value = groupEntity.userID;
                par[1].Value = groupEntity.id;

                ds = DAL.ExecuteDataSet(strSql.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }
        #endregion

        #region 插入分组信息--2014年11月30日

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="groupEntity"></param>
        /// <returns></returns>
        public static int InsertData(GroupsModel groupEntity)
        {
            int result;
            try
            {


                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into groups(");
                strSql.Append("userID,groupName,sort,remark,QQ,telphone,displaytype,displaytel)");
                strSql.Append(" values (");
                strSql.Append("@userID,@groupName,@sort,@remark,@QQ,@telphone,@displaytype,@displaytel)");
                // Each SqlParameter fixes a SQL type and size. The VarChar sizes are 200 for
                // groupName, 500 for remark and 100 for QQ and telphone, and SqlClient cuts longer
                // strings to that size when sending.
                SqlParameter[] par =
				{	new SqlParameter("@userID", SqlDbType.Int,4),
					new SqlParameter("@groupName", SqlDbType.VarChar,200),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,500),
                    new SqlParameter("@QQ",SqlDbType.VarChar,100),
                    new SqlParameter("@telphone",SqlDbType.VarChar,100),
                    new SqlParameter("@displaytype",SqlDbType.Int,4),
                    new SqlParameter("@displaytel",SqlDbType.Int,4)
				};
                // Values are assigned by position, so this order must match the array above.
                // Adding a parameter in the middle means renumbering every index after it.
                par[0].Value = groupEntity.userID;
                par[1].Value = groupEntity.groupName;
                par[2].Value = groupEntity.sort;
                par[3].Value = groupEntity.remark;
                par[4].Value = groupEntity.QQ;
                par[5].Value = groupEntity.telphone;
                par[6].Value = groupEntity.displaytype;
                par[7].Value = groupEntity.displaytel;
                result = DAL.ExecuteNonQuery(strSql.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion

        #region 更新数据----2014年11月30日

        /// <summary>
        ///  更新数据
        /// </summary>
        /// <param name="groupEntity"></param>
        /// <returns></returns>
        public static int UpdateData(GroupsModel groupEntity)
        {
            int result;
            try
            {
                StringBuilder strSql = new StringBuilder();
                // All six editable columns are overwritten. The caller must pass the full current
                // values, not only the changed ones.
                strSql.Append("update groups set ");
                strSql.Append("groupName=@groupName,");
                strSql.Append("sort=@sort,");
                strSql.Append("remark=@remark,");
                strSql.Append("QQ=@QQ,");
                strSql.Append("telphone=@telphone,");
                strSql.Append("displaytype=@displaytype,");
                strSql.Append("displaytel=@displaytel ");
                // userID in the WHERE limits the update to the owner's row; an id belonging to
                // another user changes nothing.
                strSql.Append(" where id=@id and userID=@userID ");
                SqlParameter[] par =
				{	
					new SqlParameter("@id", SqlDbType.Int,4),
                    new SqlParameter("@userID",SqlDbType.Int,4),
					new SqlParameter("@groupName", SqlDbType.VarChar,200),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,500),
					new SqlParameter("@QQ", SqlDbType.VarChar,100),
					new SqlParameter("@telphone", SqlDbType.VarChar,100),
                    new SqlParameter("@displaytype",SqlDbType.Int,4),
                    new SqlParameter("@displaytel",SqlDbType.Int,4)
				};
                // Here @id and @userID come first, so the indices differ from InsertData: par[2]
                // is groupName and par[8] is displaytel.
                par[0].Value = groupEntity.id;
                par[1].Value = groupEntity.userID;
                par[2].Value = groupEntity.groupName;
                par[3].Value = groupEntity.sort;
                par[4].Value = groupEntity.remark;
                par[5].Value = groupEntity.QQ;
                par[6].Value = groupEntity.telphone;
                par[7].Value = groupEntity.displaytype;
                par[8].Value = groupEntity.displaytel;

                result = DAL.ExecuteNonQuery(strSql.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return result;
        }
        #endregion
    }
}
