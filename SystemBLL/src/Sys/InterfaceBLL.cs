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
            // The filter fields are copied into a PayInfoModel so the listing runs through
            // PayInfoBLL.GetInterface. Any field of PayInfoModel not copied here keeps its default
            // value.
            SystemModel.Pay.PayInfoModel payInfoEntity = new SystemModel.Pay.PayInfoModel();
            payInfoEntity.id = interfaceEntity.id;
            payInfoEntity.pType = interfaceEntity.pType;
            payInfoEntity.userName = interfaceEntity.userName;
            payInfoEntity.customerID = interfaceEntity.customerID;
            payInfoEntity.sKey = interfaceEntity.sKey;
            payInfoEntity.remark = interfaceEntity.remark;
            return SystemBLL.Pay.PayInfoBLL.GetInterface(payInfoEntity);
        }

        /// <summary>
        /// 修改接口商户号和密钥（userName不为空时一并修改）
        /// </summary>
        public static int UpdateData(InterfaceModel interfaceEntity)
        {
            StringBuilder str = new StringBuilder();
            List<SqlParameter> par = new List<SqlParameter>();
            str.Append("update interface set customerID=@customerID,sKey=@sKey");
            // customerID and sKey are always overwritten, with null stored as an empty string.
            par.Add(new SqlParameter("@customerID", interfaceEntity.customerID ?? ""));
            par.Add(new SqlParameter("@sKey", interfaceEntity.sKey ?? ""));
            // userName changes only when a non-empty value is given, so it cannot be cleared
            // through this method.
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
