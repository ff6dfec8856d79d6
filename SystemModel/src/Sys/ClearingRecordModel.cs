/*
 * Describes one clearing record: id, type, user id, bank name, bank type and bank card, amount,
 * remark and pay date, plus two string date bounds for searching. The bank fields and both date
 * bounds strip apostrophes, equals signs and double hyphens on write and on read. remark is stored
 * as given. payDate defaults to the moment of construction.
 */
using System;

namespace SystemModel.Sys
{
    /// <summary>
    /// 实体类ClearingRecordModel 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class ClearingRecordModel
    {
        #region Model
        private int _id = 0;
        private int _types = 0;
        private int _userid = 0;
        private string _bankname = "";
        private string _banktype = "";
        private string _bankcard = "";
        /// <summary>
        /// payMoney is a decimal, so amounts with cents such as 0.1 are held exactly.
        /// </summary>
        private decimal _paymoney = 0;
        private string _remark = "";
        private DateTime _paydate = DateTime.Now;
        /// <summary>
        /// Kept as text, so the range these bounds describe is not validated; both default to an
        /// empty string.
        /// </summary>
        private string _datebegin = "";
        private string _dateend = "";

        #endregion Model

        #region 实体属性
        public ClearingRecordModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int types
        {
            set { _types = value; }
            get { return _types; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        
        public string bankName
        {
            // A value like "12-34" keeps its single hyphen, while "12--34" becomes "1234". A null
            // value throws NullReferenceException.
            set { _bankname = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _bankname.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string bankType
        {
            set { _banktype = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _banktype.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string bankCard
        {
            set { _bankcard = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _bankcard.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// No range check, so zero and negative amounts are stored as given.
        /// </summary>
        public decimal payMoney
        {
            set { _paymoney = value; }
            get { return _paymoney; }
        }
        public string remark
        {
            // Not filtered, and null is stored as is.
            set { _remark = value; }
            get { return _remark; }
        }
        public DateTime payDate
        {
            set { _paydate = value; }
            get { return _paydate; }
        }

        public string dateBegin
        {
            set { _datebegin = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _datebegin.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string dateEnd
        {
            set { _dateend = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _dateend.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        #endregion
    }
}
