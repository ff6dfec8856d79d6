using System;
using System.Data;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Agent;

namespace SystemBLL.Agent
{
    /// <summary>
    /// 代理渠道提成（agentTicheng）
    /// </summary>
    public class AgentPriceBLL
    {
        public static bool Exists(AgentTichengModel tichengEntity)
        {
            string str = "select id from agentTicheng where agentID=@agentID and type=@type";
            return DAL.Exists(str, Keys(tichengEntity));
        }

        public static int InsertData(AgentTichengModel tichengEntity)
        {
            string str = "insert into agentTicheng(agentID,type,percentage) values (@agentID,@type,@percentage)";
            return DAL.ExecuteNonQuery(str, KeysAndPercentage(tichengEntity));
        }

        public static int UpdateData(AgentTichengModel tichengEntity)
        {
            string str = "update agentTicheng set percentage=@percentage where agentID=@agentID and type=@type";
            return DAL.ExecuteNonQuery(str, KeysAndPercentage(tichengEntity));
        }

        public static int DeleteData(AgentTichengModel tichengEntity)
        {
            string str = "delete from agentTicheng where agentID=@agentID and type=@type";
            return DAL.ExecuteNonQuery(str, Keys(tichengEntity));
        }

        private static SqlParameter[] Keys(AgentTichengModel tichengEntity)
        {
            return new SqlParameter[] {
                new SqlParameter("@agentID", tichengEntity.agentID),
                new SqlParameter("@type", tichengEntity.type) };
        }

        private static SqlParameter[] KeysAndPercentage(AgentTichengModel tichengEntity)
        {
            return new SqlParameter[] {
                new SqlParameter("@agentID", tichengEntity.agentID),
                new SqlParameter("@type", tichengEntity.type),
                new SqlParameter("@percentage", tichengEntity.percentage) };
        }
    }
}
