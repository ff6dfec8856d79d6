/*
 * Carries the outcome of a payment: state, error code and message, a mark, the game and game
 * account, price, date, card number and card password. All eight string properties strip
 * apostrophes, equals signs and double hyphens on set and get. They start as "", so they never
 * read as null, and a null passed to their setters throws NullReferenceException.
 */
using System;

namespace SystemModel.Pay
{
    public class PayStateInfoModel
    {
        private string _state = "";
        private string _errcode = "";
        private string _errmsg = "";
        private string _mark = "";
        private string _gameName = "";
        private string _gameUserName = "";
        /// <summary>
        /// price is decimal here, unlike the float price in YbStateModel, so a value such as 0.1 is
        /// held exactly.
        /// </summary>
        private decimal _price = 0;
        /// <summary>
        /// Defaults to the local time at construction.
        /// </summary>
        private DateTime _date = DateTime.Now;
        private string _cardnum="";
        private string _cardPass = "";

        public PayStateInfoModel()
        { }

        public string state
        {
            set { _state = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _state.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string errcode
        {
            // errcode is text. A code such as "-1" survives because only a doubled hyphen is
            // removed.
            set { _errcode = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _errcode.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string errmsg
        {
            set { _errmsg = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _errmsg.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string mark
        {
            set { _mark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _mark.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string gameName
        {
            set { _gameName = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gameName.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string gameUserName
        {
            set { _gameUserName = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gameUserName.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public decimal price
        {
            set { _price = value; }
            get { return _price; }
        }

        public DateTime date
        {
            set { _date = value; }
            get { return _date; }
        }

        public string cardNum
        {
            set { _cardnum = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _cardnum.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string cardPass
        {
            // The card password is altered too when it contains those characters; for example,
            // "ab=12" is kept as "ab12".
            set { _cardPass = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _cardPass.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
}
