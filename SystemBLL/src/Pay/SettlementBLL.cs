using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using SystemDAL;
using SystemModel.Pay;

namespace SystemBLL.Pay
{
    /// <summary>
    /// 结算记录
    /// </summary>
    public class SettlementBLL
    {
        /// <summary>
        /// 获得结算记录（types：0代理，1商户；remark为空时不作条件）
        /// </summary>
        public static DataSet GetList(SettlementModel settlementEntity)
        {
            StringBuilder str = new StringBuilder();
            List<SqlParameter> par = new List<SqlParameter>();
            str.Append("select b.id,b.types,b.userID,");
            // types 0 takes the name from agent and any other value takes it from users. The join
            // below must pick the same table, or the name column will not resolve.
            if (settlementEntity.types == 0)
            {
                str.Append("a.agentName as userName,");
            }
            else
            {
                str.Append("a.userName,");
            }
            str.Append("b.setQty,b.setMoney,b.remark,b.setDate from settlement b ");
            if (settlementEntity.types == 0)
            {
                str.Append(" left join agent a on a.id=b.userID ");
            }
            else
            {
                str.Append(" left join users a on a.id=b.userID ");
            }
            // Each optional condition ends with "and", and the trailing 1=1 closes the chain, so
            // filters can be added or skipped in any order.
            str.Append(" where b.types=@types and ");
            par.Add(new SqlParameter("@types", settlementEntity.types));
            // userID 0 means all users of the given types.
            if (settlementEntity.userID != 0)
            {
                str.Append(" b.userID=@userID and ");
                par.Add(new SqlParameter("@userID", settlementEntity.userID));
            }
            if (!string.IsNullOrEmpty(settlementEntity.remark))
            {
                str.Append(" b.remark=@remark and ");
                par.Add(new SqlParameter("@remark", settlementEntity.remark));
            }
            str.Append(" 1=1 order by b.setDate desc ");
            return DAL.ExecuteDataSet(str.ToString(), par.ToArray());
        }

        /// <summary>
        /// 删除setDate（含）之前的结算记录
        /// </summary>
        public static int DeleteData(SettlementModel settlementEntity)
        {
            // The comparison is inclusive, so a record dated exactly setDate is deleted too.
            string str = "delete from settlement where setDate<=@setDate";
            SqlParameter[] par = { new SqlParameter("@setDate", settlementEntity.setDate) };
            return DAL.ExecuteNonQuery(str, par);
        }
    }
}
