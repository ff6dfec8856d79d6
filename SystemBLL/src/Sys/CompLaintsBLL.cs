using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using SystemDAL;
using SystemModel.Sys;

namespace SystemBLL.Sys
{
    /// <summary>
    /// 投诉与留言
    /// </summary>
    public class CompLaintsBLL
    {
        /// <summary>
        /// 获得列表（id、type、userType、userID为默认值时不作条件）
        /// </summary>
        public static DataSet GetList(CompLaintsModel complaintsEntity)
        {
            // id and userID use 0 to mean no filter, while type and userType use -1. So 0 is a
            // usable type or userType value, but not a usable id.
            StringBuilder str = new StringBuilder();
            List<SqlParameter> par = new List<SqlParameter>();
            str.Append("select id,type,userType,userID,sendMsg,sendDate,replyMsg,replyDate from complaints where ");
            if (complaintsEntity.id != 0)
            {
                str.Append(" id=@id and ");
                par.Add(new SqlParameter("@id", complaintsEntity.id));
            }
            if (complaintsEntity.type != -1)
            {
                str.Append(" type=@type and ");
                par.Add(new SqlParameter("@type", complaintsEntity.type));
            }
            if (complaintsEntity.userType != -1)
            {
                str.Append(" userType=@userType and ");
                par.Add(new SqlParameter("@userType", complaintsEntity.userType));
            }
            if (complaintsEntity.userID != 0)
            {
                str.Append(" userID=@userID and ");
                par.Add(new SqlParameter("@userID", complaintsEntity.userID));
            }
            // The 1=1 closes the trailing "and". With no filters every row is returned, newest id
            // first.
            str.Append(" 1=1 order by id desc ");
            return DAL.ExecuteDataSet(str.ToString(), par.ToArray());
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        public static int InsertData(CompLaintsModel complaintsEntity)
        {
            StringBuilder str = new StringBuilder();
            str.Append("insert into complaints(type,userType,userID,sendMsg,sendDate,replyMsg)");
            str.Append(" values (@type,@userType,@userID,@sendMsg,@sendDate,@replyMsg)");
            // Null messages are stored as empty strings. replyDate is not part of this insert; it
            // is set only by UpdateData.
            SqlParameter[] par =
                {
                    new SqlParameter("@type", complaintsEntity.type),
                    new SqlParameter("@userType", complaintsEntity.userType),
                    new SqlParameter("@userID", complaintsEntity.userID),
                    new SqlParameter("@sendMsg", complaintsEntity.sendMsg ?? ""),
                    new SqlParameter("@sendDate", complaintsEntity.sendDate),
                    new SqlParameter("@replyMsg", complaintsEntity.replyMsg ?? "")
                };
            return DAL.ExecuteNonQuery(str.ToString(), par);
        }

        /// <summary>
        /// 回复
        /// </summary>
        public static int UpdateData(CompLaintsModel complaintsEntity)
        {
            // Overwrites any earlier reply and its date. An id that does not exist matches no
            // rows.
            string str = "update complaints set replyMsg=@replyMsg,replyDate=@replyDate where id=@id";
            SqlParameter[] par =
                {
                    new SqlParameter("@replyMsg", complaintsEntity.replyMsg ?? ""),
                    new SqlParameter("@replyDate", complaintsEntity.replyDate),
                    new SqlParameter("@id", complaintsEntity.id)
                };
            return DAL.ExecuteNonQuery(str, par);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static int Delete(CompLaintsModel complaintsEntity)
        {
            // Deletes by id alone, whatever the type or user.
            string str = "delete from complaints where id=@id";
            SqlParameter[] par = { new SqlParameter("@id", complaintsEntity.id) };
            return DAL.ExecuteNonQuery(str, par);
        }
    }
}
