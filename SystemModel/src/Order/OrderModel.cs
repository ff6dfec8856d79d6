/*
 * Holds one order as mutable properties over private fields that start at fixed defaults, so a new
 * instance can be read without setting anything except errmsg, which starts null. Most text
 * properties pass through one filter on both set and get that deletes every apostrophe, equals
 * sign and pair of hyphens, while qq, sendPass and errmsg are kept exactly as given. No member
 * calls another, so properties can be set in any order.
 */
using System;

namespace SystemModel.Order//默认的就是这样，指名了该类是相对于引用它的工程文件目录的命名空间
{
	/// <summary>
	/// 账单信息表
	/// </summary>
	public class OrderModel
	{
		public OrderModel()
		{
		}
        #region Model

        /// <summary>
        /// Stored on its own: nothing in the class derives it from price, ybCount or the user,
        /// agent and system prices.
        /// </summary>
        public decimal totoalprice
        {
            set { _totoalprice = value; }
            get { return _totoalprice; }
        }
        public int clientstate {
            set { _clientstate = value; }
            get { return _clientstate; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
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
            // The filter removes apostrophes first, then equals signs, then hyphen pairs, so
            // "a'b=c--d" is stored as "abcd" and "-=-" turns into "--" and then "". Assigning null
            // throws NullReferenceException, so clear the value with "" instead.
            set { _gameuser = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            // Filtering again on read leaves anything stored through the setter unchanged, since
            // one pass leaves no apostrophe, equals sign or hyphen pair: "---" is stored as "-"
            // and read back as "-".
            get { return _gameuser.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string orderNo
        {
            set { _orderNo = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _orderNo.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }
        public int agentState
        {
            set { _agentstate = value; }
            get { return _agentstate; }
        }
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public decimal price
        {
            set { _price = value; }
            get { return _price; }
        }
        public int ybCount
        {
            set { _ybCount = value; }
            get { return _ybCount; }
        }
        public string description
        {
            set { _description = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _description.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public decimal userPrice
        {
            set { _userprice = value; }
            get { return _userprice; }
        }
        public decimal agentPrice
        {
            set { _agentprice = value; }
            get { return _agentprice; }
        }
        public decimal sysPrice
        {
            set { _sysprice = value; }
            get { return _sysprice; }
        }
        public string type
        {
            set { _type = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _type.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string sendCode
        {
            set { _sendcode = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _sendcode.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// Defaults to the local time when this instance was constructed, because the field
        /// initializer runs once for each new object.
        /// </summary>
        public DateTime createDate
        {
            set { _createDate = value; }
            get { return _createDate; }
        }
        /// <summary>
        /// Not filtered, so it accepts null and keeps apostrophes and equals signs; after a null
        /// assignment it reads back null.
        /// </summary>
        public string qq
        {
            set { _qq = value; }
            get { return _qq; }
        }
        public int groupID
        {
            set { _groupid = value; }
            get { return _groupid; }
        }
        public int gameType
        {
            set { _gametype = value; }
            get { return _gametype; }
        }
        /// <summary>
        /// Date bounds are kept as text and never parsed; single hyphens survive the filter, but
        /// any doubled hyphen is removed.
        /// </summary>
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
        public int agentID
        {
            set { _agentID = value; }
            get { return _agentID; }
        }
        public string userName { set => _userName = (value.Replace("'", "").Replace("=", "").Replace("--", "")); get => _userName.Replace("'", "").Replace("=", "").Replace("--", ""); }
        public string sendPass { get => _sendPass; set => _sendPass = value; }

        #endregion Model

        #region Dataset
        /// <summary>
        /// Has no initializer, so errmsg reads null until something assigns it.
        /// </summary>
        private string _errmsg;
        private int _id = 0;
        private int _userid = 0;
        private int _gameid = 0;
        private string _gameuser = "";
        private string _orderNo = "";
        /// <summary>
        /// state, agentState and status start at -1, as do groupID and gameType, while clientstate
        /// and the other numbers start at 0.
        /// </summary>
        private int _state = -1;
        private int _agentstate = -1;
        private int _status = -1;
        private decimal _price = 0;
        private int _ybCount = 0;
        private string _description = "";
        private decimal _userprice = 0;
        private decimal _agentprice = 0;
        private decimal _sysprice = 0;
        private string _type = "";
        private string _sendcode = "";
        private DateTime _createDate = DateTime.Now;
        private string _qq = "";
        private int _groupid = -1;
        private int _gametype = -1;
        private string _datebegin = "";
        private string _dateend = "";
        private int _agentID = 0;
        private string _userName = "";
        private string _sendPass = "";
        private decimal _totoalprice = 0;//总价
        private int _clientstate = 0;

        public string errmsg { get => _errmsg; set => _errmsg = value; }
        #endregion Dataset
    }
}
