using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Sys;

namespace SystemBLL.Sys
{
    /// <summary>
    /// 充值
    /// </summary>
    public class PayBLL
    {
        /// <summary>
        /// 获得充值游戏信息（游戏名、元宝比例、该渠道的奖励比例，无奖励时为空）
        /// </summary>
        public static DataSet GetPayGameInfo(PayModel payEntity)
        {
            StringBuilder str = new StringBuilder();
            str.Append("select a.id,a.gameName,a.yuanbao,b.jiangli from games a ");
            // The payType test sits in the join rather than the where clause. The game row is
            // therefore returned even when the channel has no award, and jiangli is then NULL.
            str.Append(" left join award b on a.id=b.gameID and b.pid=@payType ");
            str.Append(" where a.id=@gameID ");
            SqlParameter[] par =
                {
                    new SqlParameter("@payType", payEntity.payType),
                    new SqlParameter("@gameID", payEntity.gameID)
                };
            return DAL.ExecuteDataSet(str.ToString(), par);
        }
    }
}
