/*
 * Records one settlement for a user: a type code, a quantity, a decimal amount, a remark and a
 * date. Only remark is stripped of apostrophes, equals signs and double hyphens, on set and get.
 * The numbers and the date pass through unchanged.
 */
using System;

namespace SystemModel.Pay
{
    public class SettlementModel
    {
        private int _id = 0;
        /// <summary>
        /// types starts at -1, so an unset object can be told apart from one whose type was set to
        /// 0.
        /// </summary>
        private int _types = -1;
        private int _userid = 0;
        private int _setqty = 0;
        private decimal _setmoney = 0;
        private string _remark = "";
        /// <summary>
        /// Defaults to the construction time, so a new record is dated now unless this is
        /// overwritten.
        /// </summary>
        private DateTime _setdate = DateTime.Now;

        public SettlementModel()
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

        public int setQty
        {
            set { _setqty = value; }
            get { return _setqty; }
        }

        public decimal setMoney
        {
            set { _setmoney = value; }
            get { return _setmoney; }
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public DateTime setDate
        {
            set { _setdate = value; }
            get { return _setdate; }
        }
    }
}
