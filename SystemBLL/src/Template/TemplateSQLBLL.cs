/*
 * Reads and writes rows of the TemplateSql table through static methods that build SQL text and
 * hand it to the DAL helper class, which runs it and returns an identity, an affected-row count, a
 * scalar or a DataSet. The class keeps no state of its own: each call builds its own StringBuilder
 * and SqlParameter array, so the methods can be called in any order. Add and Update map the
 * model's columns to named parameters, and GetModel maps one fetched row back into a
 * TemplateSQLModel. The list, count and paging methods insert caller-supplied where and order-by
 * text directly into the statement.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using SystemDAL;
using SystemModel.Template;

namespace SystemBLL.Template
{
    /// <summary>
    /// TemplateSQLBLL 数据访问类:TemplateSQL
    /// </summary>
    public partial class TemplateSQLBLL
    {
        /// <summary>
        /// Every member is static, so an instance carries no state and callers can invoke the
        /// methods on the class directly.
        /// </summary>
        public TemplateSQLBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static int Add(SystemModel.Template.TemplateSQLModel model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into TemplateSql(");
            // Columns and VALUES placeholders pair up by position, so the two lists must stay in
            // the same order; an entry added to one list but not the other shifts every later
            // value into the wrong column.
            strSql.Append("userid,templatename,CurrencyName,ReProportion,databasetype,databasename,databaseport,dbuser,dbpassword,yselsql,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,gametype,addtime)");
            strSql.Append(" values (");
            strSql.Append("@userid,@templatename,@CurrencyName,@ReProportion,@databasetype,@databasename,@databaseport,@dbuser,@dbpassword,@yselsql,@PresentationType,@wyzf,@zfb,@cft,@ltczk,@szxqgk,@szxdfk,@sdykt,@jwykt,@qbk,@ztykt,@jyykt,@wmykt,@wyykt,@shykt,@dxczk,@thykt,@wyzfk,@wyqsczk,@gyykt,@zyykt,@txykt,@dxzf,@gametype,@addtime)");
            // Sent in the same command as the insert, so the batch's result is the last identity
            // value SQL Server generated in this session, read right after the insert.
            strSql.Append(";select @@IDENTITY");
            // SqlClient binds these parameters to the placeholders by name, so the array order
            // matters only for the numeric indexes used when assigning values below. Int
            // parameters use size 4, the short text fields are capped at 50 characters, and
            // VarChar without a size is used for the long text columns such as @yselsql.
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@templatename", SqlDbType.VarChar,50),
					new SqlParameter("@CurrencyName", SqlDbType.VarChar,50),
					new SqlParameter("@ReProportion", SqlDbType.Int,4),
					new SqlParameter("@databasetype", SqlDbType.Int,4),
					new SqlParameter("@databasename", SqlDbType.VarChar,50),
					new SqlParameter("@databaseport", SqlDbType.Int,4),
					new SqlParameter("@dbuser", SqlDbType.VarChar,50),
					new SqlParameter("@dbpassword", SqlDbType.VarChar,50),
					new SqlParameter("@yselsql", SqlDbType.VarChar),
					new SqlParameter("@PresentationType", SqlDbType.Int,4),
					new SqlParameter("@wyzf", SqlDbType.VarChar),
					new SqlParameter("@zfb", SqlDbType.VarChar),
					new SqlParameter("@cft", SqlDbType.VarChar),
					new SqlParameter("@ltczk", SqlDbType.VarChar),
					new SqlParameter("@szxqgk", SqlDbType.VarChar),
					new SqlParameter("@szxdfk", SqlDbType.VarChar),
					new SqlParameter("@sdykt", SqlDbType.VarChar),
					new SqlParameter("@jwykt", SqlDbType.VarChar),
					new SqlParameter("@qbk", SqlDbType.VarChar),
					new SqlParameter("@ztykt", SqlDbType.VarChar),
					new SqlParameter("@jyykt", SqlDbType.VarChar),
					new SqlParameter("@wmykt", SqlDbType.VarChar),
					new SqlParameter("@wyykt", SqlDbType.VarChar),
					new SqlParameter("@shykt", SqlDbType.VarChar),
					new SqlParameter("@dxczk", SqlDbType.VarChar),
					new SqlParameter("@thykt", SqlDbType.VarChar),
					new SqlParameter("@wyzfk", SqlDbType.VarChar),
					new SqlParameter("@wyqsczk", SqlDbType.VarChar),
					new SqlParameter("@gyykt", SqlDbType.VarChar),
					new SqlParameter("@zyykt", SqlDbType.VarChar),
					new SqlParameter("@txykt", SqlDbType.VarChar),
					new SqlParameter("@dxzf", SqlDbType.VarChar),
					new SqlParameter("@gametype", SqlDbType.Int,4),
					new SqlParameter("@addtime", SqlDbType.VarChar,50)};
            // Each index must match the position of the same-named parameter in the array above;
            // for example, index 9 is @yselsql and index 33 is @gametype.
            parameters[0].Value = model.UserId;
            parameters[1].Value = model.templatename;
            parameters[2].Value = model.CurrencyName;
            parameters[3].Value = model.ReProportion;
            parameters[4].Value = model.databasetype;
            parameters[5].Value = model.databasename;
            parameters[6].Value = model.databaseport;
            parameters[7].Value = model.dbuser;
            parameters[8].Value = model.dbpassword;
            parameters[9].Value = model.yselsql;
            parameters[10].Value = model.PresentationType;
            parameters[11].Value = model.wyzf;
            parameters[12].Value = model.zfb;
            parameters[13].Value = model.cft;
            parameters[14].Value = model.ltczk;
            parameters[15].Value = model.szxqgk;
            parameters[16].Value = model.szxdfk;
            parameters[17].Value = model.sdykt;
            parameters[18].Value = model.jwykt;
            parameters[19].Value = model.qbk;
            parameters[20].Value = model.ztykt;
            parameters[21].Value = model.jyykt;
            parameters[22].Value = model.wmykt;
            parameters[23].Value = model.wyykt;
            parameters[24].Value = model.shykt;
            parameters[25].Value = model.dxczk;
            parameters[26].Value = model.thykt;
            parameters[27].Value = model.wyzfk;
            parameters[28].Value = model.wyqsczk;
            parameters[29].Value = model.gyykt;
            parameters[30].Value = model.zyykt;
            parameters[31].Value = model.txykt;
            parameters[32].Value = model.dxzf;
            parameters[33].Value = model.gametype;
            parameters[34].Value = model.addtime;

            // The whole two-statement batch goes to DAL.ExecuteNonQueryIdentity, and its int
            // result is returned to the caller unchanged.
            return DAL.ExecuteNonQueryIdentity(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool Delete(int id)
        {

            // The id is passed as a parameter rather than spliced into the text, so at most the
            // rows whose id equals the argument are removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TemplateSql ");
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;


            // Compares the count returned by DAL.ExecuteNonQuery with zero, so an id with no
            // matching row yields false.
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public static bool DeleteList(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TemplateSql ");
            // idlist is inserted verbatim between the parentheses, so it must already be a
            // non-empty, comma-separated list of ids; for example, "3,5,8" produces "where id in
            // (3,5,8)". No parameters are used, and the method returns true when any listed row
            // was removed.
            strSql.Append(" where id in (" + idlist + ")  ");
            return DAL.ExecuteNonQuery(strSql.ToString()) > 0;
        }


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int id)
        {
            // count(1) with a where clause always yields one row holding a number, which is zero
            // when the id is absent.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from TemplateSql");
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;


            // The scalar is converted to text and parsed back to an int, then compared with zero,
            // so a match count of one or more gives true.
            return int.Parse(DAL.ExecuteScalar(strSql.ToString(), parameters).ToString()) > 0;
        }
        /// <summary>
        /// 获取模板列表
        /// </summary>
        public static DataSet Get_SQLTEM_TEM_List(int userID)
        {
            // Returns only four columns for each template of the given user, newest addtime first;
            // the remaining columns need GetModel or GetList.
            string sqlStr = @"SELECT  id,templatename,gametype,addtime FROM  TemplateSql where userid=@userid order by addtime desc";
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
            parameters[0].Value = userID;


            // Runs with the @userid parameter, so only rows with that userid are returned.
            return DAL.ExecuteDataSet(sqlStr, parameters);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetList(string strWhere)
        {
            // Selects id plus the 35 columns written by Add, in the same order as Add's insert
            // list.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,userid,templatename,CurrencyName,ReProportion,databasetype,databasename,databaseport,dbuser,dbpassword,yselsql,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,gametype,addtime ");
            strSql.Append(" FROM TemplateSql ");
            // strWhere is raw SQL placed after where. It must be non-null because Trim is called
            // on it, and blank or whitespace-only text returns every row of the table.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Runs without parameters, so any values inside strWhere must already be written as
            // SQL literals.
            return DAL.ExecuteDataSet(strSql.ToString());
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public static DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A Top of zero or less omits the top clause and returns every matching row; a Top of
            // 5 produces "select  top 5 id,...".
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" id,userid,templatename,CurrencyName,ReProportion,databasetype,databasename,databaseport,dbuser,dbpassword,yselsql,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,gametype,addtime ");
            strSql.Append(" FROM TemplateSql ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // filedOrder is always appended after order by, so it must name at least one column,
            // for example "addtime desc".
            strSql.Append(" order by " + filedOrder);
            return DAL.ExecuteDataSet(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public static DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // Numbers the filtered rows with ROW_NUMBER in an inner query and keeps only the
            // wanted window in the outer query, because the row number cannot be filtered in the
            // same select that computes it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // Both orderby and strWhere must be non-null because Trim is called on them; a blank
            // orderby falls back to numbering rows by id, highest first.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // Only the start of orderby gets the T. prefix, so "addtime desc" becomes
                // "T.addtime desc", while any further column in the list is used as written.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.id desc");
            }
            // T.* carries every table column alongside Row, so the outer result has one more
            // column than the table.
            strSql.Append(")AS Row, T.*  from TemplateSql T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // ROW_NUMBER starts at 1 and between is inclusive at both ends, so startIndex 11 and
            // endIndex 20 return rows 11 through 20, which is ten rows. Page p of size n therefore
            // uses (p-1)*n+1 and p*n.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DAL.ExecuteDataSet(strSql.ToString());
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static SystemModel.Template.TemplateSQLModel GetModel(int id)
        {

            // top 1 with a filter on id returns at most one row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 id,userid,templatename,CurrencyName,ReProportion,databasetype,databasename,databaseport,dbuser,dbpassword,yselsql,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,gametype,addtime from TemplateSql ");
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;


            // The model is created before the query but returned only when a row was found;
            // otherwise the method returns null, so callers must check for it.
            SystemModel.Template.TemplateSQLModel model = new SystemModel.Template.TemplateSQLModel();
            DataSet ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            // Only the first row of the first table is read.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A DataRow cell holding database NULL is DBNull.Value rather than null, and its
                // ToString() is empty. This test therefore skips NULL columns and leaves the
                // model's default in place, and the same pattern repeats for every column below.
                if (ds.Tables[0].Rows[0]["id"] != null && ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    // int.Parse works on the cell's text and throws if that text is not a whole
                    // number; the same holds for each integer column below.
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"] != null && ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.UserId = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                if (ds.Tables[0].Rows[0]["templatename"] != null && ds.Tables[0].Rows[0]["templatename"].ToString() != "")
                {
                    model.templatename = ds.Tables[0].Rows[0]["templatename"].ToString();
                }
                if (ds.Tables[0].Rows[0]["CurrencyName"] != null && ds.Tables[0].Rows[0]["CurrencyName"].ToString() != "")
                {
                    model.CurrencyName = ds.Tables[0].Rows[0]["CurrencyName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ReProportion"] != null && ds.Tables[0].Rows[0]["ReProportion"].ToString() != "")
                {
                    model.ReProportion = int.Parse(ds.Tables[0].Rows[0]["ReProportion"].ToString());
                }
                if (ds.Tables[0].Rows[0]["databasetype"] != null && ds.Tables[0].Rows[0]["databasetype"].ToString() != "")
                {
                    model.databasetype = int.Parse(ds.Tables[0].Rows[0]["databasetype"].ToString());
                }
                if (ds.Tables[0].Rows[0]["databasename"] != null && ds.Tables[0].Rows[0]["databasename"].ToString() != "")
                {
                    model.databasename = ds.Tables[0].Rows[0]["databasename"].ToString();
                }
                if (ds.Tables[0].Rows[0]["databaseport"] != null && ds.Tables[0].Rows[0]["databaseport"].ToString() != "")
                {
                    model.databaseport = int.Parse(ds.Tables[0].Rows[0]["databaseport"].ToString());
                }
                if (ds.Tables[0].Rows[0]["dbuser"] != null && ds.Tables[0].Rows[0]["dbuser"].ToString() != "")
                {
                    model.dbuser = ds.Tables[0].Rows[0]["dbuser"].ToString();
                }
                if (ds.Tables[0].Rows[0]["dbpassword"] != null && ds.Tables[0].Rows[0]["dbpassword"].ToString() != "")
                {
                    model.dbpassword = ds.Tables[0].Rows[0]["dbpassword"].ToString();
                }
                if (ds.Tables[0].Rows[0]["yselsql"] != null && ds.Tables[0].Rows[0]["yselsql"].ToString() != "")
                {
                    // Text columns are copied as strings, and an empty string in the database is
                    // treated like NULL and not assigned.
                    model.yselsql = ds.Tables[0].Rows[0]["yselsql"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PresentationType"] != null && ds.Tables[0].Rows[0]["PresentationType"].ToString() != "")
                {
                    model.PresentationType = int.Parse(ds.Tables[0].Rows[0]["PresentationType"].ToString());
                }
                if (ds.Tables[0].Rows[0]["wyzf"] != null && ds.Tables[0].Rows[0]["wyzf"].ToString() != "")
                {
                    model.wyzf = ds.Tables[0].Rows[0]["wyzf"].ToString();
                }
                if (ds.Tables[0].Rows[0]["zfb"] != null && ds.Tables[0].Rows[0]["zfb"].ToString() != "")
                {
                    model.zfb = ds.Tables[0].Rows[0]["zfb"].ToString();
                }
                if (ds.Tables[0].Rows[0]["cft"] != null && ds.Tables[0].Rows[0]["cft"].ToString() != "")
                {
                    model.cft = ds.Tables[0].Rows[0]["cft"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ltczk"] != null && ds.Tables[0].Rows[0]["ltczk"].ToString() != "")
                {
                    model.ltczk = ds.Tables[0].Rows[0]["ltczk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["szxqgk"] != null && ds.Tables[0].Rows[0]["szxqgk"].ToString() != "")
                {
                    model.szxqgk = ds.Tables[0].Rows[0]["szxqgk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["szxdfk"] != null && ds.Tables[0].Rows[0]["szxdfk"].ToString() != "")
                {
                    model.szxdfk = ds.Tables[0].Rows[0]["szxdfk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["sdykt"] != null && ds.Tables[0].Rows[0]["sdykt"].ToString() != "")
                {
                    model.sdykt = ds.Tables[0].Rows[0]["sdykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["jwykt"] != null && ds.Tables[0].Rows[0]["jwykt"].ToString() != "")
                {
                    model.jwykt = ds.Tables[0].Rows[0]["jwykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["qbk"] != null && ds.Tables[0].Rows[0]["qbk"].ToString() != "")
                {
                    model.qbk = ds.Tables[0].Rows[0]["qbk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ztykt"] != null && ds.Tables[0].Rows[0]["ztykt"].ToString() != "")
                {
                    model.ztykt = ds.Tables[0].Rows[0]["ztykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["jyykt"] != null && ds.Tables[0].Rows[0]["jyykt"].ToString() != "")
                {
                    model.jyykt = ds.Tables[0].Rows[0]["jyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wmykt"] != null && ds.Tables[0].Rows[0]["wmykt"].ToString() != "")
                {
                    model.wmykt = ds.Tables[0].Rows[0]["wmykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wyykt"] != null && ds.Tables[0].Rows[0]["wyykt"].ToString() != "")
                {
                    model.wyykt = ds.Tables[0].Rows[0]["wyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["shykt"] != null && ds.Tables[0].Rows[0]["shykt"].ToString() != "")
                {
                    model.shykt = ds.Tables[0].Rows[0]["shykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["dxczk"] != null && ds.Tables[0].Rows[0]["dxczk"].ToString() != "")
                {
                    model.dxczk = ds.Tables[0].Rows[0]["dxczk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["thykt"] != null && ds.Tables[0].Rows[0]["thykt"].ToString() != "")
                {
                    model.thykt = ds.Tables[0].Rows[0]["thykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wyzfk"] != null && ds.Tables[0].Rows[0]["wyzfk"].ToString() != "")
                {
                    model.wyzfk = ds.Tables[0].Rows[0]["wyzfk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wyqsczk"] != null && ds.Tables[0].Rows[0]["wyqsczk"].ToString() != "")
                {
                    model.wyqsczk = ds.Tables[0].Rows[0]["wyqsczk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["gyykt"] != null && ds.Tables[0].Rows[0]["gyykt"].ToString() != "")
                {
                    model.gyykt = ds.Tables[0].Rows[0]["gyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["zyykt"] != null && ds.Tables[0].Rows[0]["zyykt"].ToString() != "")
                {
                    model.zyykt = ds.Tables[0].Rows[0]["zyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["txykt"] != null && ds.Tables[0].Rows[0]["txykt"].ToString() != "")
                {
                    model.txykt = ds.Tables[0].Rows[0]["txykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["dxzf"] != null && ds.Tables[0].Rows[0]["dxzf"].ToString() != "")
                {
                    model.dxzf = ds.Tables[0].Rows[0]["dxzf"].ToString();
                }
                if (ds.Tables[0].Rows[0]["gametype"] != null && ds.Tables[0].Rows[0]["gametype"].ToString() != "")
                {
                    model.gametype = int.Parse(ds.Tables[0].Rows[0]["gametype"].ToString());
                }
                if (ds.Tables[0].Rows[0]["addtime"] != null && ds.Tables[0].Rows[0]["addtime"].ToString() != "")
                {
                    // addtime is read back as the cell's text; if the column holds a date,
                    // ToString() formats it with the current culture.
                    model.addtime = ds.Tables[0].Rows[0]["addtime"].ToString();
                }
                // The model is returned even when some columns were NULL; those fields keep
                // whatever value TemplateSQLModel starts with.
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得查询结果数量
        /// </summary>
        public static int GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM TemplateSql ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Runs without parameters, so strWhere follows the same rules as in GetList.
            object count = DAL.ExecuteScalar(strSql.ToString());
            // A null scalar is reported as zero instead of being converted.
            if (count == null)
            {
                return 0;
            }
            else
            {
                // Convert.ToInt32 unboxes the count that count(1) produced.
                return Convert.ToInt32(count);
            }
        }

        #endregion  BasicMethod


        #region  ExtensionMethod
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool Update(SystemModel.Template.TemplateSQLModel model)
        {
            // Overwrites every column except id from the model, including userid and addtime.
            // Every field of the model must therefore be filled; load it with GetModel first when
            // only a few values should change.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TemplateSql set ");
            strSql.Append("templatename=@templatename,");
            strSql.Append("CurrencyName=@CurrencyName,");
            strSql.Append("ReProportion=@ReProportion,");
            strSql.Append("databasetype=@databasetype,");
            strSql.Append("databasename=@databasename,");
            strSql.Append("databaseport=@databaseport,");
            strSql.Append("dbuser=@dbuser,");
            strSql.Append("dbpassword=@dbpassword,");
            strSql.Append("yselsql=@yselsql,");
            strSql.Append("PresentationType=@PresentationType,");
            strSql.Append("wyzf=@wyzf,");
            strSql.Append("zfb=@zfb,");
            strSql.Append("cft=@cft,");
            strSql.Append("ltczk=@ltczk,");
            strSql.Append("szxqgk=@szxqgk,");
            strSql.Append("szxdfk=@szxdfk,");
            strSql.Append("sdykt=@sdykt,");
            strSql.Append("jwykt=@jwykt,");
            strSql.Append("qbk=@qbk,");
            strSql.Append("ztykt=@ztykt,");
            strSql.Append("jyykt=@jyykt,");
            strSql.Append("wmykt=@wmykt,");
            strSql.Append("wyykt=@wyykt,");
            strSql.Append("shykt=@shykt,");
            strSql.Append("dxczk=@dxczk,");
            strSql.Append("thykt=@thykt,");
            strSql.Append("wyzfk=@wyzfk,");
            strSql.Append("wyqsczk=@wyqsczk,");
            strSql.Append("gyykt=@gyykt,");
            strSql.Append("zyykt=@zyykt,");
            strSql.Append("txykt=@txykt,");
            strSql.Append("dxzf=@dxzf,");
            strSql.Append("userid=@userid,");
            strSql.Append("gametype=@gametype,");
            strSql.Append("addtime=@addtime");
            // The row to change is chosen by model.id, bound through @id, which is the last
            // parameter.
            strSql.Append(" where id=@id");
            // This array lists parameters in a different order from Add, with @userid near the end
            // and @id last. Binding is by name, but the index-based assignments below must follow
            // this array's order, not Add's.
            SqlParameter[] parameters = {
					new SqlParameter("@templatename", SqlDbType.VarChar,50),
					new SqlParameter("@CurrencyName", SqlDbType.VarChar,50),
					new SqlParameter("@ReProportion", SqlDbType.Int,4),
					new SqlParameter("@databasetype", SqlDbType.Int,4),
					new SqlParameter("@databasename", SqlDbType.VarChar,50),
					new SqlParameter("@databaseport", SqlDbType.Int,4),
					new SqlParameter("@dbuser", SqlDbType.VarChar,50),
					new SqlParameter("@dbpassword", SqlDbType.VarChar,50),
					new SqlParameter("@yselsql", SqlDbType.VarChar),
					new SqlParameter("@PresentationType", SqlDbType.Int,4),
					new SqlParameter("@wyzf", SqlDbType.VarChar),
					new SqlParameter("@zfb", SqlDbType.VarChar),
					new SqlParameter("@cft", SqlDbType.VarChar),
					new SqlParameter("@ltczk", SqlDbType.VarChar),
					new SqlParameter("@szxqgk", SqlDbType.VarChar),
					new SqlParameter("@szxdfk", SqlDbType.VarChar),
					new SqlParameter("@sdykt", SqlDbType.VarChar),
					new SqlParameter("@jwykt", SqlDbType.VarChar),
					new SqlParameter("@qbk", SqlDbType.VarChar),
					new SqlParameter("@ztykt", SqlDbType.VarChar),
					new SqlParameter("@jyykt", SqlDbType.VarChar),
					new SqlParameter("@wmykt", SqlDbType.VarChar),
					new SqlParameter("@wyykt", SqlDbType.VarChar),
					new SqlParameter("@shykt", SqlDbType.VarChar),
					new SqlParameter("@dxczk", SqlDbType.VarChar),
					new SqlParameter("@thykt", SqlDbType.VarChar),
					new SqlParameter("@wyzfk", SqlDbType.VarChar),
					new SqlParameter("@wyqsczk", SqlDbType.VarChar),
					new SqlParameter("@gyykt", SqlDbType.VarChar),
					new SqlParameter("@zyykt", SqlDbType.VarChar),
					new SqlParameter("@txykt", SqlDbType.VarChar),
					new SqlParameter("@dxzf", SqlDbType.VarChar),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@gametype", SqlDbType.Int,4),
					new SqlParameter("@addtime", SqlDbType.VarChar,50),
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = model.templatename;
            parameters[1].Value = model.CurrencyName;
            parameters[2].Value = model.ReProportion;
            parameters[3].Value = model.databasetype;
            parameters[4].Value = model.databasename;
            parameters[5].Value = model.databaseport;
            parameters[6].Value = model.dbuser;
            parameters[7].Value = model.dbpassword;
            parameters[8].Value = model.yselsql;
            parameters[9].Value = model.PresentationType;
            parameters[10].Value = model.wyzf;
            parameters[11].Value = model.zfb;
            parameters[12].Value = model.cft;
            parameters[13].Value = model.ltczk;
            parameters[14].Value = model.szxqgk;
            parameters[15].Value = model.szxdfk;
            parameters[16].Value = model.sdykt;
            parameters[17].Value = model.jwykt;
            parameters[18].Value = model.qbk;
            parameters[19].Value = model.ztykt;
            parameters[20].Value = model.jyykt;
            parameters[21].Value = model.wmykt;
            parameters[22].Value = model.wyykt;
            parameters[23].Value = model.shykt;
            parameters[24].Value = model.dxczk;
            parameters[25].Value = model.thykt;
            parameters[26].Value = model.wyzfk;
            parameters[27].Value = model.wyqsczk;
            parameters[28].Value = model.gyykt;
            parameters[29].Value = model.zyykt;
            parameters[30].Value = model.txykt;
            parameters[31].Value = model.dxzf;
            // Index 32 is @userid here, whereas Add puts UserId at index 0.
            parameters[32].Value = model.UserId;
            parameters[33].Value = model.gametype;
            parameters[34].Value = model.addtime;
            // Index 35 feeds the where clause, not a set column.
            parameters[35].Value = model.id;

            // Returns true when the update touched at least one row; an id with no matching row
            // gives false.
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
        }
        #endregion  ExtensionMethod
    }
}
