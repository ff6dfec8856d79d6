using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace SystemDAL
{
    /// <summary>
    /// 数据访问层: 连接字符串与 providerName 取自宿主配置文件的 connectionStrings["ConnectionString"]
    /// </summary>
    public class DAL
    {
        /// <summary>
        /// Throws NullReferenceException when the config has no "ConnectionString" entry. An empty
        /// providerName falls back to System.Data.SqlClient.
        /// </summary>
        private static DbProviderFactory Factory(out string connectionString)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["ConnectionString"];
            connectionString = settings.ConnectionString;
            return DbProviderFactories.GetFactory(string.IsNullOrEmpty(settings.ProviderName) ? "System.Data.SqlClient" : settings.ProviderName);
        }

        /// <summary>
        /// 打开连接并建好命令, 参数名与值逐个复制到提供程序的参数里
        /// </summary>
        internal static DbCommand CreateCommand(CommandType cmdType, string cmdText, SqlParameter[] cmdParms, out DbProviderFactory factory)
        {
            // Returns a command whose connection is already open. The caller owns both and must
            // dispose the connection as well as the command, as Fill, NonQuery, Scalar and Exists
            // do.
            string connectionString;
            factory = Factory(out connectionString);
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = connectionString;
            conn.Open();
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    // Only the name and value are copied. SqlDbType, Size and Direction set on the
                    // SqlParameter never reach the command, and output values are never written
                    // back to the caller's parameters.
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = parm.ParameterName;
                    // A null Value is passed on as null; it is not turned into DBNull.Value.
                    p.Value = parm.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        /// <summary>
        /// The first result set lands in a table named "ds" and later ones in "ds1", "ds2". Callers
        /// read Tables[0].
        /// </summary>
        internal static DataSet Fill(CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            DbProviderFactory factory;
            using (DbCommand cmd = CreateCommand(cmdType, cmdText, cmdParms, out factory))
            using (cmd.Connection)
            {
                DbDataAdapter da = factory.CreateDataAdapter();
                da.SelectCommand = cmd;
                DataSet ds = new DataSet();
                // The adapter leaves the already open connection open, and the using block closes
                // it.
                da.Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// Returns the affected-row count the provider reports.
        /// </summary>
        internal static int NonQuery(CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            DbProviderFactory factory;
            using (DbCommand cmd = CreateCommand(cmdType, cmdText, cmdParms, out factory))
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }

        internal static object Scalar(CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            DbProviderFactory factory;
            using (DbCommand cmd = CreateCommand(cmdType, cmdText, cmdParms, out factory))
            using (cmd.Connection)
            {
                return cmd.ExecuteScalar();
            }
        }

        public static DataSet ExecuteDataSet(string sql)
        {
            return Fill(CommandType.Text, sql, null);
        }

        public static DataSet ExecuteDataSet(string sql, SqlParameter[] pars)
        {
            return Fill(CommandType.Text, sql, pars);
        }

        public static int ExecuteNonQuery(string sql)
        {
            return NonQuery(CommandType.Text, sql, null);
        }

        public static int ExecuteNonQuery(string sql, SqlParameter[] pars)
        {
            return NonQuery(CommandType.Text, sql, pars);
        }

        /// <summary>
        /// 无记录返回 null, 值为 NULL 返回 DBNull.Value
        /// </summary>
        public static object ExecuteScalar(string sql)
        {
            return Scalar(CommandType.Text, sql, null);
        }

        public static object ExecuteScalar(string sql, SqlParameter[] pars)
        {
            return Scalar(CommandType.Text, sql, pars);
        }

        /// <summary>
        /// 查询有任一行即存在
        /// </summary>
        public static bool Exists(string sql, SqlParameter[] pars)
        {
            // Reports true as soon as one row comes back, whatever its values. A query such as
            // select count(1) always yields a row, so it always reports true.
            DbProviderFactory factory;
            using (DbCommand cmd = CreateCommand(CommandType.Text, sql, pars, out factory))
            using (cmd.Connection)
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                return reader.Read();
            }
        }

        /// <summary>
        /// 执行插入并返回新记录的标识值
        /// </summary>
        public static int ExecuteNonQueryIdentity(string sql, SqlParameter[] pars)
        {
            DbProviderFactory factory;
            using (DbCommand cmd = CreateCommand(CommandType.Text, sql, pars, out factory))
            using (cmd.Connection)
            {
                // The identity query must run on this same connection because @@IDENTITY is per
                // session. It reports the last identity generated in that session in any table,
                // including identities generated by triggers.
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select @@IDENTITY";
                // Clearing keeps the insert's parameters off the identity query.
                cmd.Parameters.Clear();
                object id = cmd.ExecuteScalar();
                // @@IDENTITY is numeric(38,0). NULL, when the session generated no identity, maps
                // to 0, and a value outside the Int32 range makes Convert.ToInt32 throw
                // OverflowException.
                return id == null || id is DBNull ? 0 : Convert.ToInt32(id);
            }
        }

        /// <summary>
        /// 无记录或值为 NULL 都返回 null
        /// </summary>
        public static object GetSingle(string sql)
        {
            object value = Scalar(CommandType.Text, sql, null);
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// procName is the bare procedure name, with no exec keyword and no arguments.
        /// </summary>
        public static DataSet RunProcedure(string procName, SqlParameter[] pars)
        {
            return Fill(CommandType.StoredProcedure, procName, pars);
        }
    }
}
