using System;
namespace SystemModel.Sys//默认的就是这样，指名了该类是相对于引用它的工程文件目录的命名空间
{
	/// <summary>
	/// 接口信息表
	/// </summary>
	public class InterfaceModel
	{
		/// <summary>
		/// All text fields start as "" and, except sKey, are stripped on set and get, so assigning
		/// null to any of those throws.
		/// </summary>
		public InterfaceModel()
		{
		}
        #region Model
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string pType
        {
            set { _ptype = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _ptype.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string userName
        {
            set { _username = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _username.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string customerID
        {
            set { _customerid = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _customerid.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string sKey
        {
            // The key is kept as given, unlike the other fields, so "ab=c" is stored as "ab=c".
            set { _skey = value; }
            get { return _skey; }
        }
        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        #endregion Model

        #region Dataset
        private int _id = 0;
        private string _ptype = "";
        private string _username = "";
        private string _customerid = "";
        private string _skey = "";
        private string _remark = "";
        #endregion Dataset
    }
}
