using System;

namespace SystemModel.Pay
{
    /// <summary>
    /// All strings start empty, and the setters other than sKey's throw NullReferenceException on
    /// null, so those getters never return null.
    /// </summary>
    public class PayInfoModel
    {
        private int _id = 0;
        private string _ptype = "";
        private string _username = "";
        private string _customerid = "";
        private string _skey = "";
        private string _remark = "";

        public PayInfoModel()
        { }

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
            get { return _customerid.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string sKey
        {
            // sKey is kept as given, unlike the other strings, so a key such as "ab==" keeps its
            // "=" and "--" and the signatures computed with it still match.
            set { _skey = value; }
            get { return _skey; }
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
}
