using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Sys;

namespace SystemBLL.Sys
{
    /// <summary>
    /// 登录日志
    /// </summary>
    public class LoginLogBLL
    {
        /// <summary>
        /// 插入数据
        /// </summary>
        public static int InsertData(LoginLogModel logEntity)
        {
            StringBuilder str = new StringBuilder();
            str.Append("insert into loginLog(type,userID,lastIP,lastTime,address,remark)");
            str.Append(" values (@type,@userID,@lastIP,@lastTime,@address,@remark)");
            // Null text fields become empty strings, so lastIP, address and remark are never
            // written as NULL. type, userID and lastTime are passed through as given.
            SqlParameter[] par =
                {
                    new SqlParameter("@type", logEntity.type),
                    new SqlParameter("@userID", logEntity.userID),
                    new SqlParameter("@lastIP", logEntity.lastIP ?? ""),
                    new SqlParameter("@lastTime", logEntity.lastTime),
                    new SqlParameter("@address", logEntity.address ?? ""),
                    new SqlParameter("@remark", logEntity.remark ?? "")
                };
            return DAL.ExecuteNonQuery(str.ToString(), par);
        }
    }
}
