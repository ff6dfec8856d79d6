/*
 * Loads one row of the payList table into a payListModel by id, turning column text into typed
 * fields. Numeric columns are parsed only when their text is non-empty, and string columns are
 * copied as they are.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Paylist;
namespace SystemBLL.Paylist
{
    /// <summary>
    /// 数据访问类:PaylistBll
    /// </summary>
    public class PaylistBll
    {
        /// <summary>
        /// Returns null when no payList row has this id; otherwise only the first row is used.
        /// </summary>
        public static payListModel GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id, cost, sort, remark, pname, type, network, parent, moneyList, percentage, agentPercentage, topList  ");
            strSql.Append("  from payList ");
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            payListModel model = new payListModel();
            DataSet ds = SystemDAL.DAL.ExecuteDataSet(strSql.ToString(), parameters);
            // The dataset is read at Tables[0], so the query is expected to produce exactly one
            // result table.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A database NULL becomes "" through ToString, so empty text is skipped and the
                // model keeps its default. Example: a NULL cost leaves model.cost at its default
                // value.
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["cost"].ToString() != "")
                {
                    // decimal.Parse and int.Parse use the current culture and throw on text they
                    // cannot read, so a malformed value stops the load.
                    model.cost = decimal.Parse(ds.Tables[0].Rows[0]["cost"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sort"].ToString() != "")
                {
                    model.sort = int.Parse(ds.Tables[0].Rows[0]["sort"].ToString());
                }
                // String columns are copied without a check, so a NULL becomes an empty string
                // rather than null.
                model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                model.pname = ds.Tables[0].Rows[0]["pname"].ToString();
                if (ds.Tables[0].Rows[0]["type"].ToString() != "")
                {
                    model.type = int.Parse(ds.Tables[0].Rows[0]["type"].ToString());
                }
                model.network = ds.Tables[0].Rows[0]["network"].ToString();
                model.parent = ds.Tables[0].Rows[0]["parent"].ToString();
                model.moneyList = ds.Tables[0].Rows[0]["moneyList"].ToString();
                if (ds.Tables[0].Rows[0]["percentage"].ToString() != "")
                {
                    model.percentage = decimal.Parse(ds.Tables[0].Rows[0]["percentage"].ToString());
                }
                if (ds.Tables[0].Rows[0]["agentPercentage"].ToString() != "")
                {
                    model.agentPercentage = decimal.Parse(ds.Tables[0].Rows[0]["agentPercentage"].ToString());
                }
                if (ds.Tables[0].Rows[0]["topList"].ToString() != "")
                {
                    model.topList = int.Parse(ds.Tables[0].Rows[0]["topList"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

    }
}
