/*
 * Stores, loads, lists and removes rows of the [Template] table, each row mirroring one
 * TemplateModel. All methods are static and the class keeps no fields, so every call stands alone
 * and calls may come in any order. Each method builds a SQL text, binds values through
 * SqlParameter objects, and hands both to a DAL helper whose result it returns or converts.
 * Temp_Add and Temp_Update push the same 49 model values into the same columns. Temp_GetModel
 * copies those columns back into a fresh model, leaving a property at its default when its cell is
 * NULL or empty. The other methods find rows by ID, by UserId, or by a filter the caller writes.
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
    /// 数据访问类:TemplateBLL
    /// </summary>
    public class TemplateBLL
    {
        #region

        /// <summary>
        /// 模板表
        /// </summary>
        /// <returns></returns>
        public static DataSet Get_SQLTEM_TEM_List(int userID)
        {
            // Only four columns come back, so callers reading this DataSet get ID, TemplateName,
            // gametype and addtime, not the full record; Temp_GetModel or Temp_GetTemplate return
            // every column. Rows are limited to the given user and sorted by addtime, largest
            // first, in whatever order the column's own type gives.
            string strSql = "SELECT  ID,TemplateName,gametype,addtime FROM  Template where UserId=@UserId order by addtime desc";
            SqlParameter[] parameters = {
					new SqlParameter("@UserId", SqlDbType.Int,4)			};
            // The user ID is bound as a value rather than written into the SQL text, so the
            // statement is the same for every user; a user with no templates simply matches no
            // rows.
            parameters[0].Value = userID;

            // Whatever DataSet DAL.ExecuteDataSet produces is passed back unchanged, with the rows
            // expected in Tables[0], as the other readers here assume.
            return DAL.ExecuteDataSet(strSql, parameters);
        }

        /// <summary>
        /// 保存 模板
        /// </summary>
        public static int Temp_Add(TemplateModel template)
        {
            // The insert is built from three pieces that must stay aligned: the column list, the
            // VALUES list of placeholders, and the parameter array. SQL pairs the column list and
            // the VALUES list by position, so adding or moving a column means editing both strings
            // at the same spot.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [Template] (");
            // Forty-nine columns are written; ID is left out of the list, and the trailing select
            // reads back the identity value this insert produced.
            strSql.Append("UserId,TemplateName,gametype,GameName,CurrencyType,CurrencyName,NPCName,NPCCoordinate,RechargeProportion,IsPresentation,ShowName,ScriptName,ReProportion,IsIntegration,InProportion,name1,address1,name2,address2,IsIncentivegift,Incentivegift,IsRechargeMoneyGift,RechargeMoney,IncentiveMonye,tiqunum,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,addtime)");
            strSql.Append(" values (");
            // Each placeholder carries the same name as its column, which is how the SqlParameter
            // objects below are matched to it by name.
            strSql.Append("@UserId,@TemplateName,@gametype,@GameName,@CurrencyType,@CurrencyName,@NPCName,@NPCCoordinate,@RechargeProportion,@IsPresentation,@ShowName,@ScriptName,@ReProportion,@IsIntegration,@InProportion,@name1,@address1,@name2,@address2,@IsIncentivegift,@Incentivegift,@IsRechargeMoneyGift,@RechargeMoney,@IncentiveMonye,@tiqunum,@PresentationType,@wyzf,@zfb,@cft,@ltczk,@szxqgk,@szxdfk,@sdykt,@jwykt,@qbk,@ztykt,@jyykt,@wmykt,@wyykt,@shykt,@dxczk,@thykt,@wyzfk,@wyqsczk,@gyykt,@zyykt,@txykt,@dxzf,@addtime)");
            // The second statement makes the batch end with a single value, the last identity
            // generated in the session, which DAL.ExecuteNonQueryIdentity turns into the int this
            // method returns.
            strSql.Append(";select @@IDENTITY");
            // Placeholders find these objects by name, but the value assignments below go by array
            // index, so this order and indexes 0 to 48 must agree: inserting an entry in the
            // middle shifts every later index. The size 4 on Int entries is ignored by the
            // provider for fixed-length types; VarChar entries without a size take their size from
            // the assigned value, while the sized ones are declared at 50.
            SqlParameter[] parameters = {
					new SqlParameter("@UserId", SqlDbType.Int,4),
					new SqlParameter("@TemplateName", SqlDbType.VarChar,50),
					new SqlParameter("@gametype", SqlDbType.Int,4),
					new SqlParameter("@GameName", SqlDbType.VarChar,50),
					new SqlParameter("@CurrencyType", SqlDbType.Int,4),
					new SqlParameter("@CurrencyName", SqlDbType.VarChar,50),
					new SqlParameter("@NPCName", SqlDbType.VarChar,50),
					new SqlParameter("@NPCCoordinate", SqlDbType.NText),
					new SqlParameter("@RechargeProportion", SqlDbType.Int,4),
					new SqlParameter("@IsPresentation", SqlDbType.Int,4),
					new SqlParameter("@ShowName", SqlDbType.Int,4),
					new SqlParameter("@ScriptName", SqlDbType.VarChar,50),
					new SqlParameter("@ReProportion", SqlDbType.Int,4),
					new SqlParameter("@IsIntegration", SqlDbType.Int,4),
					new SqlParameter("@InProportion", SqlDbType.Int,4),
					new SqlParameter("@name1", SqlDbType.VarChar,50),
					new SqlParameter("@address1", SqlDbType.VarChar,50),
					new SqlParameter("@name2", SqlDbType.VarChar,50),
					new SqlParameter("@address2", SqlDbType.VarChar,50),
					new SqlParameter("@IsIncentivegift", SqlDbType.Int,4),
					new SqlParameter("@Incentivegift", SqlDbType.VarChar),
					new SqlParameter("@IsRechargeMoneyGift", SqlDbType.Int,4),
					new SqlParameter("@RechargeMoney", SqlDbType.VarChar),
					new SqlParameter("@IncentiveMonye", SqlDbType.Int,4),
					new SqlParameter("@tiqunum", SqlDbType.Int,4),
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
					new SqlParameter("@addtime", SqlDbType.VarChar,50)};
            // UserId is the value Get_SQLTEM_TEM_List filters on, so a template saved under
            // another user ID will not appear in this user's list.
            parameters[0].Value = template.UserId;
            parameters[1].Value = template.TemplateName;
            parameters[2].Value = template.gametype;
            parameters[3].Value = template.GameName;
            parameters[4].Value = template.CurrencyType;
            parameters[5].Value = template.CurrencyName;
            parameters[6].Value = template.NPCName;
            // NPCCoordinate is the one NText parameter, so its value is sent as Unicode text of
            // any length, unlike the VarChar fields around it.
            parameters[7].Value = template.NPCCoordinate;
            parameters[8].Value = template.RechargeProportion;
            parameters[9].Value = template.IsPresentation;
            parameters[10].Value = template.ShowName;
            parameters[11].Value = template.ScriptName;
            parameters[12].Value = template.ReProportion;
            parameters[13].Value = template.IsIntegration;
            parameters[14].Value = template.InProportion;
            parameters[15].Value = template.name1;
            parameters[16].Value = template.address1;
            parameters[17].Value = template.name2;
            parameters[18].Value = template.address2;
            parameters[19].Value = template.IsIncentivegift;
            // Incentivegift and RechargeMoney are bound as unsized VarChar, so each string passes
            // through as it stands, its size taken from the value itself.
            parameters[20].Value = template.Incentivegift;
            parameters[21].Value = template.IsRechargeMoneyGift;
            parameters[22].Value = template.RechargeMoney;
            parameters[23].Value = template.IncentiveMonye;
            parameters[24].Value = template.tiqunum;
            parameters[25].Value = template.PresentationType;
            // From here through index 47 every value is an unsized VarChar string copied straight
            // from the model. A null property leaves its parameter without a value, which SQL
            // Server rejects as a parameter that was not supplied, so each text property here and
            // above needs a string, empty if nothing applies.
            parameters[26].Value = template.wyzf;
            parameters[27].Value = template.zfb;
            parameters[28].Value = template.cft;
            parameters[29].Value = template.ltczk;
            parameters[30].Value = template.szxqgk;
            parameters[31].Value = template.szxdfk;
            parameters[32].Value = template.sdykt;
            parameters[33].Value = template.jwykt;
            parameters[34].Value = template.qbk;
            parameters[35].Value = template.ztykt;
            parameters[36].Value = template.jyykt;
            parameters[37].Value = template.wmykt;
            parameters[38].Value = template.wyykt;
            parameters[39].Value = template.shykt;
            parameters[40].Value = template.dxczk;
            parameters[41].Value = template.thykt;
            parameters[42].Value = template.wyzfk;
            parameters[43].Value = template.wyqsczk;
            parameters[44].Value = template.gyykt;
            parameters[45].Value = template.zyykt;
            parameters[46].Value = template.txykt;
            parameters[47].Value = template.dxzf;
            // addtime comes from the model as text of up to 50 characters, not from the server
            // clock, so the caller decides its format; Get_SQLTEM_TEM_List sorts on this column.
            parameters[48].Value = template.addtime;

            // The returned ID is the key Temp_GetModel, Temp_Update and Temp_Delete take, so
            // callers can reload or change the new row with it.
            return DAL.ExecuteNonQueryIdentity(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除模板
        /// </summary>
        public static bool Temp_Delete(int ID)
        {

            // Deletes by ID, the same key Temp_GetModel, Temp_Exists and Temp_Update use.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from [Template] ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            // The affected-row count becomes a bool: true when at least one row was removed, false
            // when the ID matched nothing, so deleting the same ID twice gives true and then
            // false.
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Temp_Exists(int ID)
        {
            // Asks for a count instead of the row itself, so a single value comes back however
            // wide the row is.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from [Template]");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            // The scalar is turned into text and parsed back to int before the comparison, so any
            // count of 1 or more gives true: an existing ID yields 1, "1", 1 and true, an unknown
            // ID yields 0 and false. count(1) always gives one row holding a whole number, so the
            // parse has a number to read.
            return int.Parse(DAL.ExecuteScalar(strSql.ToString(), parameters).ToString()) > 0;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet Temp_GetList(string strWhere)
        {
            // Returns every column of every row that passes the caller's filter, as one DataSet.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [Template] ");
            // Trim runs on strWhere itself, so the argument must not be null; a blank or
            // whitespace-only filter skips the where clause and returns the whole table.
            if (strWhere.Trim() != "")
            {
                // The filter text goes in verbatim after " where ", with nothing bound, so it must
                // be a complete SQL condition including any quotes around text values; for example
                // "UserId=7" gives select *  FROM [Template]  where UserId=7.
                strSql.Append(" where " + strWhere);
            }
            // This overload of DAL.ExecuteDataSet takes no parameter array, unlike the other
            // queries here, since nothing is bound.
            return DAL.ExecuteDataSet(strSql.ToString());
        }
        /// <summary>
        /// 获得实体对象
        /// </summary>
        public static TemplateModel Temp_GetModel(int ID)
        {

            // Builds one TemplateModel from the row with the given ID. When no row matches, a
            // model with every property at its default comes back rather than null, so a missing
            // record shows up as a model whose ID was never filled; Temp_Exists answers that
            // question directly.
            StringBuilder strSql = new StringBuilder();
            // The column list is the insert list plus ID, and each name must stay as written
            // because the copying below looks the cells up by these exact names.
            strSql.Append("select ID,UserId,TemplateName,gametype,GameName,CurrencyType,CurrencyName,NPCName,NPCCoordinate,RechargeProportion,IsPresentation,ShowName,ScriptName,ReProportion,IsIntegration,InProportion,name1,address1,name2,address2,IsIncentivegift,Incentivegift,IsRechargeMoneyGift,RechargeMoney,IncentiveMonye,tiqunum,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,addtime ");
            strSql.Append(" FROM [Template] ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            // Created before the query so the same object is returned whether or not a row is
            // found.
            TemplateModel template = new TemplateModel();
            // The query result is read from Tables[0]; an empty table leads straight to returning
            // the blank model.
            DataSet ds = DAL.ExecuteDataSet(strSql.ToString(), parameters);
            // Only Rows[0] is read; any further rows sharing the same ID would be ignored.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Every column below uses the same test: a NULL cell comes back as DBNull, whose
                // ToString() is the empty string, so the second half of the condition skips it and
                // the property keeps its default. An empty string in a text column is skipped the
                // same way.
                if (ds.Tables[0].Rows[0]["ID"] != null && ds.Tables[0].Rows[0]["ID"].ToString() != "")
                {
                    // Integer columns go through ToString and int.Parse: a stored 12 becomes "12"
                    // and then 12, while text that is not a whole number within int range throws
                    // FormatException or OverflowException and ends the load.
                    template.ID = int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["UserId"] != null && ds.Tables[0].Rows[0]["UserId"].ToString() != "")
                {
                    template.UserId = int.Parse(ds.Tables[0].Rows[0]["UserId"].ToString());
                }
                // Text columns are copied as their string form, with no parsing or trimming.
                if (ds.Tables[0].Rows[0]["TemplateName"] != null && ds.Tables[0].Rows[0]["TemplateName"].ToString() != "")
                {
                    template.TemplateName = ds.Tables[0].Rows[0]["TemplateName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["gametype"] != null && ds.Tables[0].Rows[0]["gametype"].ToString() != "")
                {
                    template.gametype = int.Parse(ds.Tables[0].Rows[0]["gametype"].ToString());
                }
                if (ds.Tables[0].Rows[0]["GameName"] != null && ds.Tables[0].Rows[0]["GameName"].ToString() != "")
                {
                    template.GameName = ds.Tables[0].Rows[0]["GameName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["CurrencyType"] != null && ds.Tables[0].Rows[0]["CurrencyType"].ToString() != "")
                {
                    template.CurrencyType = int.Parse(ds.Tables[0].Rows[0]["CurrencyType"].ToString());
                }
                if (ds.Tables[0].Rows[0]["CurrencyName"] != null && ds.Tables[0].Rows[0]["CurrencyName"].ToString() != "")
                {
                    template.CurrencyName = ds.Tables[0].Rows[0]["CurrencyName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["NPCName"] != null && ds.Tables[0].Rows[0]["NPCName"].ToString() != "")
                {
                    template.NPCName = ds.Tables[0].Rows[0]["NPCName"].ToString();
                }
                // NPCCoordinate, written as NText by Temp_Add, is read back here as one plain
                // string.
                if (ds.Tables[0].Rows[0]["NPCCoordinate"] != null && ds.Tables[0].Rows[0]["NPCCoordinate"].ToString() != "")
                {
                    template.NPCCoordinate = ds.Tables[0].Rows[0]["NPCCoordinate"].ToString();
                }
                if (ds.Tables[0].Rows[0]["RechargeProportion"] != null && ds.Tables[0].Rows[0]["RechargeProportion"].ToString() != "")
                {
                    template.RechargeProportion = int.Parse(ds.Tables[0].Rows[0]["RechargeProportion"].ToString());
                }
                if (ds.Tables[0].Rows[0]["IsPresentation"] != null && ds.Tables[0].Rows[0]["IsPresentation"].ToString() != "")
                {
                    template.IsPresentation = int.Parse(ds.Tables[0].Rows[0]["IsPresentation"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ShowName"] != null && ds.Tables[0].Rows[0]["ShowName"].ToString() != "")
                {
                    template.ShowName = int.Parse(ds.Tables[0].Rows[0]["ShowName"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ScriptName"] != null && ds.Tables[0].Rows[0]["ScriptName"].ToString() != "")
                {
                    template.ScriptName = ds.Tables[0].Rows[0]["ScriptName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ReProportion"] != null && ds.Tables[0].Rows[0]["ReProportion"].ToString() != "")
                {
                    template.ReProportion = int.Parse(ds.Tables[0].Rows[0]["ReProportion"].ToString());
                }
                if (ds.Tables[0].Rows[0]["IsIntegration"] != null && ds.Tables[0].Rows[0]["IsIntegration"].ToString() != "")
                {
                    template.IsIntegration = int.Parse(ds.Tables[0].Rows[0]["IsIntegration"].ToString());
                }
                if (ds.Tables[0].Rows[0]["InProportion"] != null && ds.Tables[0].Rows[0]["InProportion"].ToString() != "")
                {
                    template.InProportion = int.Parse(ds.Tables[0].Rows[0]["InProportion"].ToString());
                }
                if (ds.Tables[0].Rows[0]["name1"] != null && ds.Tables[0].Rows[0]["name1"].ToString() != "")
                {
                    template.name1 = ds.Tables[0].Rows[0]["name1"].ToString();
                }
                if (ds.Tables[0].Rows[0]["address1"] != null && ds.Tables[0].Rows[0]["address1"].ToString() != "")
                {
                    template.address1 = ds.Tables[0].Rows[0]["address1"].ToString();
                }
                if (ds.Tables[0].Rows[0]["name2"] != null && ds.Tables[0].Rows[0]["name2"].ToString() != "")
                {
                    template.name2 = ds.Tables[0].Rows[0]["name2"].ToString();
                }
                if (ds.Tables[0].Rows[0]["address2"] != null && ds.Tables[0].Rows[0]["address2"].ToString() != "")
                {
                    template.address2 = ds.Tables[0].Rows[0]["address2"].ToString();
                }
                if (ds.Tables[0].Rows[0]["IsIncentivegift"] != null && ds.Tables[0].Rows[0]["IsIncentivegift"].ToString() != "")
                {
                    template.IsIncentivegift = int.Parse(ds.Tables[0].Rows[0]["IsIncentivegift"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Incentivegift"] != null && ds.Tables[0].Rows[0]["Incentivegift"].ToString() != "")
                {
                    template.Incentivegift = ds.Tables[0].Rows[0]["Incentivegift"].ToString();
                }
                if (ds.Tables[0].Rows[0]["IsRechargeMoneyGift"] != null && ds.Tables[0].Rows[0]["IsRechargeMoneyGift"].ToString() != "")
                {
                    template.IsRechargeMoneyGift = int.Parse(ds.Tables[0].Rows[0]["IsRechargeMoneyGift"].ToString());
                }
                if (ds.Tables[0].Rows[0]["RechargeMoney"] != null && ds.Tables[0].Rows[0]["RechargeMoney"].ToString() != "")
                {
                    template.RechargeMoney = ds.Tables[0].Rows[0]["RechargeMoney"].ToString();
                }
                if (ds.Tables[0].Rows[0]["IncentiveMonye"] != null && ds.Tables[0].Rows[0]["IncentiveMonye"].ToString() != "")
                {
                    template.IncentiveMonye = int.Parse(ds.Tables[0].Rows[0]["IncentiveMonye"].ToString());
                }
                if (ds.Tables[0].Rows[0]["tiqunum"] != null && ds.Tables[0].Rows[0]["tiqunum"].ToString() != "")
                {
                    template.tiqunum = int.Parse(ds.Tables[0].Rows[0]["tiqunum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["PresentationType"] != null && ds.Tables[0].Rows[0]["PresentationType"].ToString() != "")
                {
                    template.PresentationType = int.Parse(ds.Tables[0].Rows[0]["PresentationType"].ToString());
                }
                if (ds.Tables[0].Rows[0]["wyzf"] != null && ds.Tables[0].Rows[0]["wyzf"].ToString() != "")
                {
                    template.wyzf = ds.Tables[0].Rows[0]["wyzf"].ToString();
                }
                if (ds.Tables[0].Rows[0]["zfb"] != null && ds.Tables[0].Rows[0]["zfb"].ToString() != "")
                {
                    template.zfb = ds.Tables[0].Rows[0]["zfb"].ToString();
                }
                if (ds.Tables[0].Rows[0]["cft"] != null && ds.Tables[0].Rows[0]["cft"].ToString() != "")
                {
                    template.cft = ds.Tables[0].Rows[0]["cft"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ltczk"] != null && ds.Tables[0].Rows[0]["ltczk"].ToString() != "")
                {
                    template.ltczk = ds.Tables[0].Rows[0]["ltczk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["szxqgk"] != null && ds.Tables[0].Rows[0]["szxqgk"].ToString() != "")
                {
                    template.szxqgk = ds.Tables[0].Rows[0]["szxqgk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["szxdfk"] != null && ds.Tables[0].Rows[0]["szxdfk"].ToString() != "")
                {
                    template.szxdfk = ds.Tables[0].Rows[0]["szxdfk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["sdykt"] != null && ds.Tables[0].Rows[0]["sdykt"].ToString() != "")
                {
                    template.sdykt = ds.Tables[0].Rows[0]["sdykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["jwykt"] != null && ds.Tables[0].Rows[0]["jwykt"].ToString() != "")
                {
                    template.jwykt = ds.Tables[0].Rows[0]["jwykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["qbk"] != null && ds.Tables[0].Rows[0]["qbk"].ToString() != "")
                {
                    template.qbk = ds.Tables[0].Rows[0]["qbk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ztykt"] != null && ds.Tables[0].Rows[0]["ztykt"].ToString() != "")
                {
                    template.ztykt = ds.Tables[0].Rows[0]["ztykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["jyykt"] != null && ds.Tables[0].Rows[0]["jyykt"].ToString() != "")
                {
                    template.jyykt = ds.Tables[0].Rows[0]["jyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wmykt"] != null && ds.Tables[0].Rows[0]["wmykt"].ToString() != "")
                {
                    template.wmykt = ds.Tables[0].Rows[0]["wmykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wyykt"] != null && ds.Tables[0].Rows[0]["wyykt"].ToString() != "")
                {
                    template.wyykt = ds.Tables[0].Rows[0]["wyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["shykt"] != null && ds.Tables[0].Rows[0]["shykt"].ToString() != "")
                {
                    template.shykt = ds.Tables[0].Rows[0]["shykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["dxczk"] != null && ds.Tables[0].Rows[0]["dxczk"].ToString() != "")
                {
                    template.dxczk = ds.Tables[0].Rows[0]["dxczk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["thykt"] != null && ds.Tables[0].Rows[0]["thykt"].ToString() != "")
                {
                    template.thykt = ds.Tables[0].Rows[0]["thykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wyzfk"] != null && ds.Tables[0].Rows[0]["wyzfk"].ToString() != "")
                {
                    template.wyzfk = ds.Tables[0].Rows[0]["wyzfk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["wyqsczk"] != null && ds.Tables[0].Rows[0]["wyqsczk"].ToString() != "")
                {
                    template.wyqsczk = ds.Tables[0].Rows[0]["wyqsczk"].ToString();
                }
                if (ds.Tables[0].Rows[0]["gyykt"] != null && ds.Tables[0].Rows[0]["gyykt"].ToString() != "")
                {
                    template.gyykt = ds.Tables[0].Rows[0]["gyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["zyykt"] != null && ds.Tables[0].Rows[0]["zyykt"].ToString() != "")
                {
                    template.zyykt = ds.Tables[0].Rows[0]["zyykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["txykt"] != null && ds.Tables[0].Rows[0]["txykt"].ToString() != "")
                {
                    template.txykt = ds.Tables[0].Rows[0]["txykt"].ToString();
                }
                if (ds.Tables[0].Rows[0]["dxzf"] != null && ds.Tables[0].Rows[0]["dxzf"].ToString() != "")
                {
                    template.dxzf = ds.Tables[0].Rows[0]["dxzf"].ToString();
                }
                // addtime stays a string; whatever type the column has, its ToString() form is
                // what the model receives.
                if (ds.Tables[0].Rows[0]["addtime"] != null && ds.Tables[0].Rows[0]["addtime"].ToString() != "")
                {
                    template.addtime = ds.Tables[0].Rows[0]["addtime"].ToString();
                }
            }
            // Returned whether or not a row was found; when one was, any property whose cell was
            // NULL or empty still holds its default.
            return template;

        }

        /// <summary>
        /// Runs the same single-ID query as Temp_GetModel but returns the raw DataSet, so callers
        /// read the cells themselves; a missing ID gives a table with no rows instead of a default
        /// model.
        /// </summary>
        public static DataSet Temp_GetTemplate(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,UserId,TemplateName,gametype,GameName,CurrencyType,CurrencyName,NPCName,NPCCoordinate,RechargeProportion,IsPresentation,ShowName,ScriptName,ReProportion,IsIntegration,InProportion,name1,address1,name2,address2,IsIncentivegift,Incentivegift,IsRechargeMoneyGift,RechargeMoney,IncentiveMonye,tiqunum,PresentationType,wyzf,zfb,cft,ltczk,szxqgk,szxdfk,sdykt,jwykt,qbk,ztykt,jyykt,wmykt,wyykt,shykt,dxczk,thykt,wyzfk,wyqsczk,gyykt,zyykt,txykt,dxzf,addtime ");
            strSql.Append(" FROM [Template] ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            // No conversion happens here, so NULL cells stay as DBNull in the returned rows and
            // callers must test for them.
            return DAL.ExecuteDataSet(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 修改模板
        /// </summary>
        public static bool Temp_Update(TemplateModel template)
        {

            // Rewrites every column of the row with the given ID from the model, UserId and
            // addtime included, and skips nothing that is empty or at its default. A caller
            // changing one field should load the model with Temp_GetModel, change it and pass it
            // back; otherwise the other columns take whatever the model holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [Template] set ");
            // Each SET pair names its column and placeholder together, so these lines may appear
            // in any order; what matters is that every pair but the last ends with a comma.
            strSql.Append("UserId=@UserId,");
            strSql.Append("TemplateName=@TemplateName,");
            strSql.Append("gametype=@gametype,");
            strSql.Append("GameName=@GameName,");
            strSql.Append("CurrencyType=@CurrencyType,");
            strSql.Append("CurrencyName=@CurrencyName,");
            strSql.Append("NPCName=@NPCName,");
            strSql.Append("NPCCoordinate=@NPCCoordinate,");
            strSql.Append("RechargeProportion=@RechargeProportion,");
            strSql.Append("IsPresentation=@IsPresentation,");
            strSql.Append("ShowName=@ShowName,");
            strSql.Append("ScriptName=@ScriptName,");
            strSql.Append("ReProportion=@ReProportion,");
            strSql.Append("IsIntegration=@IsIntegration,");
            strSql.Append("InProportion=@InProportion,");
            strSql.Append("name1=@name1,");
            strSql.Append("address1=@address1,");
            strSql.Append("name2=@name2,");
            strSql.Append("address2=@address2,");
            strSql.Append("IsIncentivegift=@IsIncentivegift,");
            strSql.Append("Incentivegift=@Incentivegift,");
            strSql.Append("IsRechargeMoneyGift=@IsRechargeMoneyGift,");
            strSql.Append("RechargeMoney=@RechargeMoney,");
            strSql.Append("IncentiveMonye=@IncentiveMonye,");
            strSql.Append("tiqunum=@tiqunum,");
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
            // The last pair has no trailing comma because the where clause follows directly; a
            // column added after this one needs a comma here.
            strSql.Append("addtime=@addtime");
            // ID is the only key in the condition; it is bound as the last parameter, at index 49.
            strSql.Append(" where ID=@ID ");
            // The first 49 definitions match Temp_Add's in the same order, so indexes 0 to 48 line
            // up with the insert, and @ID follows as the fiftieth entry.
            SqlParameter[] parameters = {
					new SqlParameter("@UserId", SqlDbType.Int,4),
					new SqlParameter("@TemplateName", SqlDbType.VarChar,50),
					new SqlParameter("@gametype", SqlDbType.Int,4),
					new SqlParameter("@GameName", SqlDbType.VarChar,50),
					new SqlParameter("@CurrencyType", SqlDbType.Int,4),
					new SqlParameter("@CurrencyName", SqlDbType.VarChar,50),
					new SqlParameter("@NPCName", SqlDbType.VarChar,50),
					new SqlParameter("@NPCCoordinate", SqlDbType.NText),
					new SqlParameter("@RechargeProportion", SqlDbType.Int,4),
					new SqlParameter("@IsPresentation", SqlDbType.Int,4),
					new SqlParameter("@ShowName", SqlDbType.Int,4),
					new SqlParameter("@ScriptName", SqlDbType.VarChar,50),
					new SqlParameter("@ReProportion", SqlDbType.Int,4),
					new SqlParameter("@IsIntegration", SqlDbType.Int,4),
					new SqlParameter("@InProportion", SqlDbType.Int,4),
					new SqlParameter("@name1", SqlDbType.VarChar,50),
					new SqlParameter("@address1", SqlDbType.VarChar,50),
					new SqlParameter("@name2", SqlDbType.VarChar,50),
					new SqlParameter("@address2", SqlDbType.VarChar,50),
					new SqlParameter("@IsIncentivegift", SqlDbType.Int,4),
					new SqlParameter("@Incentivegift", SqlDbType.VarChar),
					new SqlParameter("@IsRechargeMoneyGift", SqlDbType.Int,4),
					new SqlParameter("@RechargeMoney", SqlDbType.VarChar),
					new SqlParameter("@IncentiveMonye", SqlDbType.Int,4),
					new SqlParameter("@tiqunum", SqlDbType.Int,4),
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
					new SqlParameter("@addtime", SqlDbType.VarChar,50),
					new SqlParameter("@ID", SqlDbType.Int,4)};
            // Values are assigned by index exactly as in Temp_Add, with the same need for a
            // string, even an empty one, in each text property.
            parameters[0].Value = template.UserId;
            parameters[1].Value = template.TemplateName;
            parameters[2].Value = template.gametype;
            parameters[3].Value = template.GameName;
            parameters[4].Value = template.CurrencyType;
            parameters[5].Value = template.CurrencyName;
            parameters[6].Value = template.NPCName;
            parameters[7].Value = template.NPCCoordinate;
            parameters[8].Value = template.RechargeProportion;
            parameters[9].Value = template.IsPresentation;
            parameters[10].Value = template.ShowName;
            parameters[11].Value = template.ScriptName;
            parameters[12].Value = template.ReProportion;
            parameters[13].Value = template.IsIntegration;
            parameters[14].Value = template.InProportion;
            parameters[15].Value = template.name1;
            parameters[16].Value = template.address1;
            parameters[17].Value = template.name2;
            parameters[18].Value = template.address2;
            parameters[19].Value = template.IsIncentivegift;
            parameters[20].Value = template.Incentivegift;
            parameters[21].Value = template.IsRechargeMoneyGift;
            parameters[22].Value = template.RechargeMoney;
            parameters[23].Value = template.IncentiveMonye;
            parameters[24].Value = template.tiqunum;
            parameters[25].Value = template.PresentationType;
            parameters[26].Value = template.wyzf;
            parameters[27].Value = template.zfb;
            parameters[28].Value = template.cft;
            parameters[29].Value = template.ltczk;
            parameters[30].Value = template.szxqgk;
            parameters[31].Value = template.szxdfk;
            parameters[32].Value = template.sdykt;
            parameters[33].Value = template.jwykt;
            parameters[34].Value = template.qbk;
            parameters[35].Value = template.ztykt;
            parameters[36].Value = template.jyykt;
            parameters[37].Value = template.wmykt;
            parameters[38].Value = template.wyykt;
            parameters[39].Value = template.shykt;
            parameters[40].Value = template.dxczk;
            parameters[41].Value = template.thykt;
            parameters[42].Value = template.wyzfk;
            parameters[43].Value = template.wyqsczk;
            parameters[44].Value = template.gyykt;
            parameters[45].Value = template.zyykt;
            parameters[46].Value = template.txykt;
            parameters[47].Value = template.dxzf;
            parameters[48].Value = template.addtime;
            // The model's ID picks the row to overwrite, so a model built from scratch needs its
            // ID set, for example from the value Temp_Add returned.
            parameters[49].Value = template.ID;

            // True when at least one row was rewritten; an ID with no row gives false and leaves
            // the table unchanged, since no row is inserted in that case.
            return DAL.ExecuteNonQuery(strSql.ToString(), parameters) > 0;
        }
        #endregion
    }
}
