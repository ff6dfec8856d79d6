/*
 * Inserts, counts, searches and settles withdrawal rows in the tixian table, all through
 * parameterised SQL run by DAL. String timestamps from the model are turned into typed or NULL
 * parameter values before insert. Counting is limited to the database server's current day.
 * Searching takes a creation-time range with an optional ischeck filter, and settling stamps
 * checktime with the database clock. The class is static and holds no state.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using SystemDAL;

namespace SystemBLL.Tixian
{
    /// <summary>
    /// 提现
    /// </summary>
    public class tixianBLL
    {
        /// <summary>
        /// 时间字符串转为日期参数值，空串为NULL
        /// </summary>
        private static object DateValue(string s)
        {
            DateTime d;
            // Null or empty means no time was given, so the column is written as SQL NULL instead
            // of an empty string.
            if (string.IsNullOrEmpty(s))
            {
                return DBNull.Value;
            }
            // Parsable text is bound as a DateTime, so the parameter carries a typed date value.
            if (DateTime.TryParse(s, out d))
            {
                return d;
            }
            return s;
        }

        /// <summary>
        /// 添加提现申请
        /// </summary>
        public static int Add(SystemModel.Tixian.tixian model)
        {
            StringBuilder str = new StringBuilder();
            str.Append("insert into tixian(userid,money,createtime,ischeck,checktime,shouxufei,actmoney)");
            str.Append(" values (@userid,@money,@createtime,@ischeck,@checktime,@shouxufei,@actmoney)");
            // Both time fields pass through DateValue. ischeck is written exactly as the model
            // holds it, so the caller decides the initial paid state.
            SqlParameter[] par =
                {
                    new SqlParameter("@userid", model.userid),
                    new SqlParameter("@money", model.money),
                    new SqlParameter("@createtime", DateValue(model.createtime)),
                    new SqlParameter("@ischeck", model.ischeck),
                    new SqlParameter("@checktime", DateValue(model.checktime)),
                    new SqlParameter("@shouxufei", model.shouxufei),
                    new SqlParameter("@actmoney", model.actmoney)
                };
            return DAL.ExecuteNonQuery(str.ToString(), par);
        }

        /// <summary>
        /// 今天的提现次数
        /// </summary>
        public static int GetTxNumber(int userID)
        {
            // datediff(day, createtime, getdate()) = 0 matches rows whose calendar day equals the
            // database server's today. For example, a request at 23:59 the previous day is not
            // counted even one minute later. The day boundary follows the database clock, not the
            // web server's.
            string str = "select count(*) from tixian where userid=@userid and datediff(day,createtime,getdate())=0";
            SqlParameter[] par = { new SqlParameter("@userid", userID) };
            object count = DAL.ExecuteScalar(str, par);
            // A null or DBNull scalar is treated as zero withdrawals before conversion.
            return count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count);
        }

        /// <summary>
        /// 按申请时间查询提现记录（type：0全部，1未支付，2已支付）
        /// </summary>
        public static DataSet GetSearchDataList(int userID, string start, string end, int type)
        {
            DateTime dStart, dEnd;
            // An empty or unparsable start falls back to the start of the year 2000, which in
            // practice leaves the range open at the low end.
            if (!DateTime.TryParse(start, out dStart))
            {
                dStart = new DateTime(2000, 1, 1);
            }
            if (!DateTime.TryParse(end, out dEnd))
            {
                dEnd = DateTime.Now;
            }
            // A bare date parses to midnight, so the end is moved to 23:59:59 of that day and the
            // whole day is included. An end with any time part is kept as given.
            if (dEnd.TimeOfDay == TimeSpan.Zero)
            {
                dEnd = dEnd.AddDays(1).AddSeconds(-1);
            }
            StringBuilder str = new StringBuilder();
            List<SqlParameter> par = new List<SqlParameter>();
            str.Append("select id,userid,money,createtime,ischeck,checktime,shouxufei,actmoney from tixian ");
            // Each condition ends in "and", and the final "1=1" closes the chain. This lets the
            // optional ischeck filter be inserted without tracking which condition comes last.
            str.Append(" where userid=@userid and createtime between @start and @end and ");
            par.Add(new SqlParameter("@userid", userID));
            par.Add(new SqlParameter("@start", dStart));
            par.Add(new SqlParameter("@end", dEnd));
            // type 1 maps to ischeck=0 (unpaid) and type 2 to ischeck=1 (paid). Any other value, 0
            // included, adds no status filter.
            if (type == 1 || type == 2)
            {
                str.Append(" ischeck=@ischeck and ");
                par.Add(new SqlParameter("@ischeck", type - 1));
            }
            str.Append(" 1=1 order by createtime desc ");
            return DAL.ExecuteDataSet(str.ToString(), par.ToArray());
        }

        /// <summary>
        /// 提现已支付
        /// </summary>
        public static bool UpdateTxCheckedData(int tid)
        {
            string str = "update tixian set ischeck=1,checktime=getdate() where id=@id";
            SqlParameter[] par = { new SqlParameter("@id", tid) };
            // Returns true when a row with that id was updated and false for an id that matches
            // nothing.
            return DAL.ExecuteNonQuery(str, par) > 0;
        }
    }
}
