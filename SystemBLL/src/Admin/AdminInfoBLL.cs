/*
 * Static methods read and write rows of the admin table. Each call builds one SQL statement,
 * mostly with SqlParameter values taken from an AdminInfoModel, and hands it to DAL. The result is
 * whatever DAL returns: a row count, a yes/no answer or a DataSet. No state is kept between calls.
 * UpdateListInfo matches on the same user name and password pair that Login checks, so it touches
 * only the admin rows a login with those values would find.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Admin;
namespace SystemBLL.Admin
{
    /// <summary>
    /// 管理员数据逻辑层
    /// </summary>
    public class AdminInfoBLL
    {
        #region 删除--2014年11月26日
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="adminEntity"></param>
        /// <returns></returns>
        public static int DeleteData(AdminInfoModel adminEntity)
        {
            StringBuilder sb = new StringBuilder();

            // Only adminEntity.id is used as the key; every other field on the model is ignored by
            // the delete.
            sb.Append("delete from admin ");
            sb.Append(" where id=@id ");

            SqlParameter[] par =
				{
					new SqlParameter("@id",adminEntity.id)
				};
            return DAL.ExecuteNonQuery(sb.ToString(), par);
        }
        #endregion

        #region 用户是否存在--2014年11月26日
        /// <summary>
        /// 用户是否存在
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool Exists(string userName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select id from admin");
            // Matches on user name alone, with password and type not taken into account; the
            // answer comes straight from DAL.Exists.
            sb.Append(" where userName=@userName ");

            SqlParameter[] par = { new SqlParameter("@userName", userName) };

            return DAL.Exists(sb.ToString(), par);
        }
        #endregion

        #region 获得管理员列表-----2014年11月20日

        /// <summary>
        /// 获得管理员列表
        /// </summary>
        /// <param name="adminEntity"></param>
        /// <returns></returns>
        public static DataSet GetList(AdminInfoModel adminEntity)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("select id,userName,password,type,lastIP,lastTime,limit,remark ");
            sb.Append(" FROM admin where ");
            // An id of 0 means no filter, and every admin row is listed.
            if (adminEntity.id != 0)
            {
                sb.AppendFormat("  id={0} and ", adminEntity.id);
            }

            // Each optional filter ends in "and", and the closing 1=1 completes the last one, so
            // the WHERE clause is valid with or without the id filter. Example: id 5 gives "where
            // id=5 and 1=1 order by id", while id 0 gives "where 1=1 order by id".
            sb.Append(" 1=1 order by id ");

            return DAL.ExecuteDataSet(sb.ToString());
        }
        #endregion

        #region 插入数据--2014年11月26日
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="adminEntity"></param>
        /// <returns></returns>
        public static int InsertData(AdminInfoModel adminEntity)
        {
            //插入管理员表
            StringBuilder sb = new StringBuilder();
            // id is left out of the column list and is not set here. The other seven columns come
            // from the model as parameters whose SQL types are inferred from each value.
            sb.Append("insert into admin(");
            sb.Append("userName,password,type,lastIP,lastTime,limit,remark)");
            sb.Append(" values (");
            sb.Append("@userName,@password,@type,@lastIP,@lastTime,@limit,@remark)");


            SqlParameter[] par =
				{	
					new SqlParameter("@userName",adminEntity.userName),
					new SqlParameter("@password",adminEntity.password),
					new SqlParameter("@type",adminEntity.type),
					new SqlParameter("@lastIP",adminEntity.lastIP),
					new SqlParameter("@lastTime",adminEntity.lastTime),
					new SqlParameter("@limit",adminEntity.limit),
                    new SqlParameter("@remark",adminEntity.remark)
				};

            return DAL.ExecuteNonQuery(sb.ToString(), par);
        }
        #endregion

        #region 管理员登录-----2014年11月20日

        /// <summary>
        /// 管理员登录
        /// </summary>
        /// <param name="adminEntity"></param>
        /// <returns></returns>
        public static DataSet Login(AdminInfoModel adminEntity)
        {
            DataSet ds;
            StringBuilder sb = new StringBuilder();
            // Returns only id, userName, lastIP and lastTime, so no password column comes back in
            // the DataSet. A row is found only when both user name and password match.
            sb.Append(" select id,userName,lastIP,lastTime from admin where  ");
            try
            {
                sb.Append(" userName=@userName and password=@password ");

                // A null name or password is sent as an empty string rather than as a parameter
                // without a value.
                SqlParameter[] par =
				{
					new SqlParameter("@userName", adminEntity.userName ?? ""),
					new SqlParameter("@password", adminEntity.password ?? "")
				};

                ds = DAL.ExecuteDataSet(sb.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }
        #endregion

        #region 更新管理员信息-----2014年11月20日

        /// <summary>
        /// 更新管理员信息
        /// </summary>
        /// <param name="adminEntity"></param>
        /// <returns></returns>
        public static int UpdateAdminInfo(AdminInfoModel adminEntity)
        {
            int result;
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("update admin set ");
                // An empty password means keep the current one: the password clause is left out
                // and only remark changes. Example: password "" gives "update admin set
                // remark=@remark where id=@id".
                if (adminEntity.password != "")
                {
                    sb.Append(" password=@password , ");
                }
                sb.Append(" remark=@remark ");
                sb.Append(" where id=@id ");

                // @password is always supplied; when its clause was skipped, the statement simply
                // does not reference it.
                SqlParameter[] par =
				{
					new SqlParameter("@password", adminEntity.password ?? ""),
					new SqlParameter("@remark", adminEntity.remark ?? ""),
					new SqlParameter("@id", adminEntity.id)
				};

                result = DAL.ExecuteNonQuery(sb.ToString(), par);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion

        #region 管理员登陆成功修改上次登陆ip和时间-----2014年11月22日

        /// <summary>
        /// 管理员登陆成功修改上次登陆ip和时间
        /// </summary>
        /// <param name="adminEntity"></param>
        /// <returns></returns>
        public static int UpdateListInfo(AdminInfoModel adminEntity)
        {
            int result;
            try
            {
                StringBuilder sb = new StringBuilder();
                // Matches on user name and password rather than id. It updates every row with that
                // pair, and none if either value no longer matches.
                sb.Append("update admin set  ");
                sb.Append("lastIP=@lastIP , ");
                sb.Append(" lastTime=@lastTime where ");
                sb.Append(" userName=@userName and password=@password ");

                SqlParameter[] par =
				{
					new SqlParameter("@lastIP", adminEntity.lastIP ?? ""),
					new SqlParameter("@lastTime", (object)adminEntity.lastTime ?? DBNull.Value),
					new SqlParameter("@userName", adminEntity.userName ?? ""),
					new SqlParameter("@password", adminEntity.password ?? "")
				};

                result = DAL.ExecuteNonQuery(sb.ToString(), par);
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
