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
    /// 支付接口
    /// </summary>
    public class InterfaceBLL
    {
        /// <summary>
        /// 获得接口列表（与PayInfoBLL.GetInterface相同）
        /// </summary>
        public static DataSet GetList(InterfaceModel interfaceEntity)
        {
            SystemModel.Pay.PayInfoModel m = new SystemModel.Pay.PayInfoModel();
            m.id = interfaceEntity.id;
            m.pType = interfaceEntity.pType;
            m.userName = interfaceEntity.userName;
            m.customerID = interfaceEntity.customerID;
            m.sKey = interfaceEntity.sKey;
            m.remark = interfaceEntity.remark;
            return SystemBLL.Pay.PayInfoBLL.GetInterface(m);
        }

        /// <summary>
        /// 修改接口商户号和密钥（userName不为空时一并修改）
        /// </summary>
        public static int UpdateData(InterfaceModel interfaceEntity)
        {
            StringBuilder str = new StringBuilder();
            List<SqlParameter> par = new List<SqlParameter>();
            str.Append("update interface set customerID=@customerID,sKey=@sKey");
            par.Add(new SqlParameter("@customerID", interfaceEntity.customerID ?? ""));
            par.Add(new SqlParameter("@sKey", interfaceEntity.sKey ?? ""));
            if (!string.IsNullOrEmpty(interfaceEntity.userName))
            {
                str.Append(",userName=@userName");
                par.Add(new SqlParameter("@userName", interfaceEntity.userName));
            }
            str.Append(" where id=@id");
            par.Add(new SqlParameter("@id", interfaceEntity.id));
            return DAL.ExecuteNonQuery(str.ToString(), par.ToArray());
        }
    }
}
