/*
 * Each of the three methods forwards its command type, SQL text and parameter array unchanged to
 * the matching DAL call (Fill, Scalar or NonQuery) and returns that result as is. None adds
 * validation, exception handling or connection logic of its own.
 */
using System.Data;
using System.Data.SqlClient;

namespace SystemDAL
{
    /// <summary>
    /// 与 DAL 同一连接配置的命令帮助类
    /// </summary>
    public class SqlHelper
    {
        public static DataSet ExecuteDataset(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            return DAL.Fill(cmdType, cmdText, cmdParms);
        }

        public static object ExecuteScalar(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            return DAL.Scalar(cmdType, cmdText, cmdParms);
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            return DAL.NonQuery(cmdType, cmdText, cmdParms);
        }
    }
}
