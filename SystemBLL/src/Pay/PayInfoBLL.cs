/*
 * Reads payment data: the face number for a card from P_Card_FaceNo, and the rows of the interface
 * table that hold payment channel settings. Both methods use parameterised SQL through the
 * SystemDAL helpers and add no state of their own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
namespace SystemBLL.Pay
{
    public class PayInfoBLL
    {
        /// <summary>
        /// 获取卡面别
        /// </summary>
        public static string GetCardFaceNo(string gateCode, decimal faceValue,string cardNo)
        {
            string strSql = "select faceno from P_Card_FaceNo where pcode=@pcode and cardno=@cardno and facevalue=@facevalue";
            SqlParameter[] parameters = {
					new SqlParameter("@pcode", gateCode),
					new SqlParameter("@cardno", cardNo),
					new SqlParameter("@facevalue", faceValue)};

            // All three values must match. Calls SqlHelper.ExecuteScalar with CommandType.Text,
            // unlike the other methods, which go through DAL.
            object faceNo = SystemDAL.SqlHelper.ExecuteScalar(CommandType.Text, strSql, parameters);
            // Both a missing row and a database NULL give an empty string, so callers cannot tell
            // the two apart.
            if (faceNo != null && faceNo != DBNull.Value)
            {
                return faceNo.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 得到游戏支付渠道信息
        /// </summary>
        public static DataSet GetInterface(SystemModel.Pay.PayInfoModel payinfoEntity)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                sb.Append("select id,pType,userName,customerID,sKey,remark from interface where ");
                // An empty pType returns every type, and a zero id skips the id filter. A null
                // pType is not equal to "", so it filters on an empty string.
                if (payinfoEntity.pType != "")
                {
                    sb.Append("pType=@pType and ");
                    parameters.Add(new SqlParameter("@pType", payinfoEntity.pType ?? ""));
                }
                if (payinfoEntity.id != 0)
                {
                    // The id is written into the text as a quoted literal, which the database
                    // compares with the numeric id column.
                    sb.AppendFormat("id='{0}' and ", payinfoEntity.id);
                }
                sb.Append(" 1=1 order by id ");
                ds = SystemDAL.DAL.ExecuteDataSet(sb.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return ds;
        }
    }
}
