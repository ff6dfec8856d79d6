/*
 * Holds one order's state: ids, order number, game account, send code, dates, price, userName,
 * gameName and a dateBegin/dateEnd pair. Every string property strips apostrophes, equals signs
 * and double hyphens on set and on get. Most string fields start as "", but _datebegin and
 * _dateend start as null, so reading dateBegin or dateEnd before assigning them throws
 * NullReferenceException.
 */
using System;

namespace SystemModel.Order
{
    public class YbStateModel
    {
        private int _id;
        private int _state;
        /// <summary>
        /// createDate and orderDate have no initializer, so they read as DateTime.MinValue until
        /// set.
        /// </summary>
        private DateTime _createdate;
        private int _userid;
        private int _gameid;
        private string _gameuser = "";
        private string _orderno = "";
        /// <summary>
        /// type is a string, not an int, and starts as "0"; comparisons against it must use the
        /// text form.
        /// </summary>
        private string _type = "0";
        private DateTime _orderdate;
        private string _sendcode = "";
        private float _price = 0f;
        private string _userName = "";
        private string _gameName = "";
        private string _datebegin;
        private string _dateend;

        public YbStateModel()
        { }

        public string userName
        {
            set { _userName = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _userName.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string gameName
        {
            set { _gameName = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gameName.Replace("'", "").Replace("=", "").Replace("--", ""); }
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

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int state
        {
            set { _state = value; }
            get { return _state; }
        }

        public DateTime createDate
        {
            set { _createdate = value; }
            get { return _createdate; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int gameID
        {
            set { _gameid = value; }
            get { return _gameid; }
        }

        public string gameUser
        {
            set { _gameuser = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gameuser.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }


        public string orderNo
        {
            set { _orderno = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _orderno.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public DateTime orderDate
        {
            set { _orderdate = value; }
            get { return _orderdate; }
        }

        public string type
        {
            // Stripping applies to type as well, so a value such as "=1" is stored as "1".
            set { _type = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _type.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string sendCode
        {
            set { _sendcode = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _sendcode.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public float price
        {
            // price is a float, so an amount such as 0.1 is held only approximately.
            set { _price = value; }
            get { return _price; }
        }
    }
}
