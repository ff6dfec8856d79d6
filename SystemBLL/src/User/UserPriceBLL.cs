/*
 * Reads and writes percentage rows in the ticheng table, where the pair userID and pID identifies
 * a row. The existence check and delete bind only that key pair through Keys. Insert and update
 * also bind the percentage through KeysAndPercentage. InsertData does not look for an existing
 * pair itself, so Exists can be used first to choose between InsertData and UpdateData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.User;

namespace SystemBLL.User
{
    /// <summary>
    /// 商户渠道提成（ticheng）
    /// </summary>
    public class UserPriceBLL
    {
        public static bool Exists(UserPriceModel priceEntity)
        {
            string str = "select id from ticheng where userID=@userID and pID=@pID";
            return DAL.Exists(str, Keys(priceEntity));
        }

        public static int InsertData(UserPriceModel priceEntity)
        {
            string str = "insert into ticheng(userID,pID,percentage) values (@userID,@pID,@percentage)";
            return DAL.ExecuteNonQuery(str, KeysAndPercentage(priceEntity));
        }

        public static int UpdateData(UserPriceModel priceEntity)
        {
            // Returns DAL's affected-row count, so 0 means no row had this key pair.
            string str = "update ticheng set percentage=@percentage where userID=@userID and pID=@pID";
            return DAL.ExecuteNonQuery(str, KeysAndPercentage(priceEntity));
        }

        public static int DeleteData(UserPriceModel priceEntity)
        {
            string str = "delete from ticheng where userID=@userID and pID=@pID";
            return DAL.ExecuteNonQuery(str, Keys(priceEntity));
        }

        private static SqlParameter[] Keys(UserPriceModel priceEntity)
        {
            return new SqlParameter[] {
                new SqlParameter("@userID", priceEntity.userID),
                new SqlParameter("@pID", priceEntity.pID) };
        }

        private static SqlParameter[] KeysAndPercentage(UserPriceModel priceEntity)
        {
            return new SqlParameter[] {
                new SqlParameter("@userID", priceEntity.userID),
                new SqlParameter("@pID", priceEntity.pID),
                new SqlParameter("@percentage", priceEntity.percentage) };
        }
    }
}
