/*
 * Reads and writes site-wide settings kept as text in the value column of SysConfig, one row per
 * fixed id. Ids 1 to 8 hold, in order, the site name, site URL, least money amount, card deduction
 * ratio, mobile deduction ratio, registration flag, check flag and deduction money. Each getter
 * fetches one value and converts it; each setter overwrites the value for its id. The same file
 * also reads the SendType app setting, counts users, and bulk-deletes users.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemDAL;
using System.Web;
using System.Configuration;
namespace SystemBLL.Sys
{
    public class SysBLL
    {
        /// <summary>
        /// 获取会员的数量
        /// </summary>
        public static int getUserCount()
        {
            int userCount;
            try
            {
                string strSql = "select count(*)as userCount from users";
                // count(*) always returns one row, so this yields 0 for an empty users table.
                userCount = Convert.ToInt32(SystemDAL.DAL.ExecuteScalar(strSql).ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return userCount;
        }
        /// <summary>
        /// 得到发送类型
        /// </summary>
        public static int getSendType()
        {
            int type;
            try
            {
                // A missing SendType key makes the indexer return null, so ToString throws; a
                // value that is not an integer makes int.Parse throw.
                type = int.Parse(System.Web.Configuration.WebConfigurationManager.AppSettings["SendType"].ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return type;
        }
        /// <summary>
        /// 获取某个分流计划的域名
        /// </summary>
        public static string getSiteFenliuUrllist(int id)
        {
            string fenliuList;
            try
            {
                // Reads any SysConfig row by id, so the caller picks which row holds the list of
                // addresses.
                string strSql = "select value from SysConfig where id=@id";
                SqlParameter[] parameters = { new SqlParameter("@id", SqlDbType.Int, 4) };
                parameters[0].Value = id;
                fenliuList = SystemDAL.DAL.ExecuteScalar(strSql, parameters).ToString();

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return fenliuList;
        }
        /// <summary>
        /// 得到网站名
        /// </summary>
        public static string getSiteName()
        {
            string siteName;
            try
            {
                string strSql = "select value from SysConfig where id=1";
                siteName = SystemDAL.DAL.ExecuteScalar(strSql).ToString();

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return siteName;
        }
        /// <summary>
        /// 获取网站地址
        /// </summary>
        public static string getSiteURL()
        {
            string siteURL;
            try
            {
                string strSql = "select value from SysConfig where id=2";
                siteURL = SystemDAL.DAL.ExecuteScalar(strSql).ToString();

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return siteURL;
        }
        /// <summary>
        /// 得到检测域名
        /// </summary>
        public static string getCheckSiteURL()
        {
            string url;
            try
            {
                // This is the same row, id 2, that getSiteURL reads, so both methods return the
                // same value.
                string strSql = "select value from SysConfig where id=2";
                url = SystemDAL.DAL.ExecuteScalar(strSql).ToString();

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return url;
        }
        /// <summary>
        /// 获取最低提示金额
        /// </summary>
        public static float getLeastMoney()
        {
            float money;
            try
            {
                string strSql = "select value from SysConfig where id=3";
                // float.Parse uses the current culture, matching how setLeastMoney writes the
                // float through string concatenation.
                money = float.Parse(SystemDAL.DAL.ExecuteScalar(strSql).ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return money;
        }
        /// <summary>
        /// 得到卡密扣量比例
        /// </summary>
        public static int getCardDeduct()
        {
            int  cardDeduct;
            try
            {
                string strSql = "select value from SysConfig where id=4";
                // The stored text must be a plain integer, or int.Parse throws.
                cardDeduct = int.Parse(SystemDAL.DAL.ExecuteScalar(strSql).ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return cardDeduct;
        }
        /// <summary>
        /// 得到易支付扣量比例
        /// </summary>
        public static int getMobileDeduct()
        {
            int mobileDeduct;
            try
            {
                string strSql = "select value from SysConfig where id=5";
                mobileDeduct = int.Parse(SystemDAL.DAL.ExecuteScalar(strSql).ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return mobileDeduct;
        }
        /// <summary>
        /// 获取是否关闭注册
        /// </summary>
        public static bool getIsReg()
        {
            bool isReg;
            try
            {
                string strSql = "select value from SysConfig where id=6";
                // Only a stored value of exactly 1 gives true; any other integer gives false, and
                // text that is not an integer throws.
                isReg = int.Parse(SystemDAL.DAL.ExecuteScalar(strSql).ToString()) == 1 ? true : false;

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return isReg;
        }
        /// <summary>
        /// 获取是否检测域名
        /// </summary>
        public static bool getIsChecked()
        {
            bool isChecked;
            try
            {
                string strSql = "select value from SysConfig where id=7";
                // Reads the id 7 flag the same way: 1 means true and any other integer means
                // false.
                isChecked = int.Parse(SystemDAL.DAL.ExecuteScalar(strSql).ToString()) == 1 ? true : false;

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return isChecked;
        }
        /// <summary>
        /// 获取域名检测通知余额
        /// </summary>
        public static float getDeductionMoney()
        {
            float deductionMoney;
            try
            {
                string strSql = "select value from SysConfig where id=8";
                deductionMoney = float.Parse(SystemDAL.DAL.ExecuteScalar(strSql).ToString());

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return deductionMoney;
        }
        /// <summary>
        /// 设置网站名
        /// </summary>
        public static void setSiteName(string values)
        {
            try
            {
                SqlParameter[] parameters = { new SqlParameter("@value", values ?? "") };
                // Setters overwrite the stored value in place. Since each id is fixed, no new row
                // is created if that id is missing.
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value=@value where id=1", parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置网站地址
        /// </summary>
        public static void setSiteURL(string values)
        {
            try
            {
                SqlParameter[] parameters = { new SqlParameter("@value", values ?? "") };
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value=@value where id=2", parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置最低提示金额
        /// </summary>
        public static void setLeastMoney(float values)
        {
            try
            {
                // The float is turned into text with the current culture and stored in quotes.
                // Example: 10.5 is stored as '10.5'.
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value='" + values + "' where id=3");

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置卡密扣量比例
        /// </summary>
        public static void setCardDeduct(int values)
        {
            try
            {
                // The int is written as quoted text, which getCardDeduct later parses back with
                // int.Parse.
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value='" + values + "' where id=4");

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置易支付扣量比例
        /// </summary>
        public static void setMobileDeduct(int values)
        {
            try
            {
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value='" + values + "' where id=5");

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置域名检测赞助qq
        /// </summary>
        public static void setSiteQQ(string values, int id)
        {
            try
            {
                // Unlike the other setters, this writes to whatever id the caller passes.
                string strSql = "update SysConfig set value=@value where id=@id";
                SqlParameter[] parameters = {
					new SqlParameter("@value", values),
                    new SqlParameter("@id", id)
			    };
                int rows = SystemDAL.DAL.ExecuteNonQuery(strSql, parameters);

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置是否开放注册
        /// </summary>
        public static void setIsReg(int values)
        {
            try
            {
                // Store 1 to switch the flag on, because getIsReg treats only 1 as true.
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value='" + values + "' where id=6");

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 设置是否开放检测
        /// </summary>
        public static void setIsChecked(int values)
        {
            try
            {
                // Likewise, 1 is the only value that getIsChecked reads as true.
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value='" + values + "' where id=7");

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// 设置年费最低检测金额
        /// </summary>
        public static void setDeductionMoney(float values)
        {
            try
            {
                // Stored the same way as setLeastMoney, and read back by getDeductionMoney with
                // float.Parse.
                int rows = SystemDAL.DAL.ExecuteNonQuery("update SysConfig set value='" + values + "' where id=8");

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 得到代理ID
        /// </summary>
        public static int getAgentID()
        {
            int id=0;
            try
            {
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return id;
        }
        /// <summary>
        /// 只保留输入的数量后删除用户
        /// </summary>
        public static int deleteUserList(int useCount)
        {
            int rows;
            try
            {
                // Keeps the first N users by id, so the earliest accounts survive. A count of 0
                // deletes every user.
                rows =DAL.ExecuteNonQuery( "delete from users where id not in(select top " + useCount.ToString() + " id from users order by id)");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rows;
        }


    }
}
