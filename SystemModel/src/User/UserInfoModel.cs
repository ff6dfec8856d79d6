/*
 * Holds one user account as mutable properties over private fields, covering identity, contact,
 * bank, balance and agent details plus search bounds. Most text properties pass through one filter
 * on both set and get that deletes every apostrophe, equals sign and hyphen pair, so assigning
 * null to them throws NullReferenceException; problem, answer, djemail and secretkey bypass it.
 * Mobile and Card share backing fields with mobile and card, the only fields two properties share.
 * No member calls another, so there is no required order of calls.
 */
using System;

namespace SystemModel.User//默认的就是这样，指名了该类是相对于引用它的工程文件目录的命名空间
{
	/// <summary>
	/// 用户信息表
	/// </summary>
	public class UserInfoModel
	{
		public UserInfoModel()
		{

		}
        #region Model
        /// <summary>
        /// The security question and answer skip the filter, so they keep apostrophes and equals
        /// signs and accept null; both start as "".
        /// </summary>
        public string problem
        {
            set { _problem = value; }
            get { return _problem; }
        }

        public string answer
        {
            set { _answer = value; }
            get { return _answer; }
        }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// The filter deletes apostrophes, then equals signs, then hyphen pairs, so "a'b==c" is
        /// stored as "abc". Reading filters again but changes nothing that came through the setter,
        /// since one pass leaves none of those behind.
        /// </summary>
        public string userName
        {
            set { _username = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _username.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// The password is filtered like the other text, so "p'w=1" and "pw1" are stored as the
        /// same value, and anything comparing passwords through this property sees the filtered
        /// form.
        /// </summary>
        public string password
        {
            set { _password = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _password.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string name
        {
            set { _name = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _name.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string idCard
        {
            set { _idcard = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _idcard.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string gender
        {
            set { _gender = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gender.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string email
        {
            set { _email = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _email.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string tel
        {
            set { _tel = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _tel.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string postCode
        {
            set { _postcode = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _postcode.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string address
        {
            set { _address = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _address.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string siteName
        {
            set { _sitename = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _sitename.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string siteUrl
        {
            set { _siteurl = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _siteurl.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string qq_msn
        {
            set { _qq_msn = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _qq_msn.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string bankType
        {
            set { _banktype = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _banktype.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string bankUser
        {
            set { _bankuser = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _bankuser.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string bankCard
        {
            set { _bankcard = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _bankcard.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string bankAddress
        {
            set { _bankaddress = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _bankaddress.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// removeMoney is a float while money, pay and notPay are decimal, so amounts such as 0.1
        /// are held only approximately here.
        /// </summary>
        public float removeMoney
        {
            set { _removemoney = value; }
            get { return _removemoney; }
        }
        public bool state
        {
            set { _state = value; }
            get { return _state; }
        }
        /// <summary>
        /// Nullable, yet the field starts at 0, so HasValue is true on a fresh instance and null
        /// appears only when a caller assigns it; pay and notPay behave the same.
        /// </summary>
        public decimal? money
        {
            set { _money = value; }
            get { return _money; }
        }
        public decimal? pay
        {
            set { _pay = value; }
            get { return _pay; }
        }
        public decimal? notPay
        {
            set { _notpay = value; }
            get { return _notpay; }
        }
        public int parentId
        {
            set { _parentid = value; }
            get { return _parentid; }
        }
        /// <summary>
        /// regTime and lastTime default to the local time at construction, one value per new
        /// instance.
        /// </summary>
        public DateTime regTime
        {
            set { _regtime = value; }
            get { return _regtime; }
        }
        public DateTime lastTime
        {
            set { _lasttime = value; }
            get { return _lasttime; }
        }
        /// <summary>
        /// Starts as the loopback address text rather than "", so a fresh instance reads a
        /// non-empty IP; assigned values pass the same filter, which leaves dots and digits intact.
        /// </summary>
        public string lastIP
        {
            set { _lastip = value.Replace("'", "").Replace("=", "").Replace("--", "");; }
            get { return _lastip.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public int mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public int card
        {
            set { _card = value; }
            get { return _card; }
        }
        /// <summary>
        /// gid is nullable but starts at 0, so it reads null only after null is assigned.
        /// </summary>
        public int? gid
        {
            set { _gid = value; }
            get { return _gid; }
        }
        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        //查询条件
        public string regDateFrom
        {
            // Date bounds stay text and are not parsed; a single hyphen between parts survives the
            // filter, but a doubled one does not.
            set { _regDateFrom = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _regDateFrom.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string regDateTo
        {
            set { _regDateTo = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _regDateTo.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// The search amount bounds are float, both start at 0, and each is set independently of
        /// the other.
        /// </summary>
        public float moneyFrom
        {
            set { _moneyFrom = value; }
            get { return _moneyFrom; }
        }
        public float moneyTo
        {
            set { _moneyTo = value; }
            get { return _moneyTo; }
        }
        public string agentName
        {
            set { _agentName = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _agentName.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public int agentID
        {
            set { _agentID = value; }
            get { return _agentID; }
        }
        /// <summary>
        /// Mobile reads and writes _mobile, the same field as mobile, and Card does the same with
        /// _card, so setting either spelling changes both.
        /// </summary>
        public int Mobile { get => _mobile; set => _mobile = value; }
        public int Card { get => _card; set => _card = value; }
        public string djemail { get => _djemail; set => _djemail = value; }
        public int duizhang { get => _duizhang; set => _duizhang = value; }
        public int jiesuan { get => _jiesuan; set => _jiesuan = value; }
        public int messageboard { get => _messageboard; set => _messageboard = value; }
        /// <summary>
        /// secretkey is unfiltered, and its field has no initializer, so it reads null until
        /// assigned, unlike the other text fields, which start as "".
        /// </summary>
        public string secretkey { get => _secretkey; set => _secretkey = value; }

        #endregion Model

        #region Dataset
        private int _id = 0;
        private string _username = "";
        private string _password = "";
        private string _name = "";
        private string _idcard = "";
        private string _gender = "";
        private string _email = "";
        private string _tel = "";
        private string _postcode = "";
        private string _address = "";
        private string _sitename = "";
        private string _siteurl = "";
        private string _qq_msn = "";
        private string _banktype = "";
        private string _bankuser = "";
        private string _bankcard = "";
        private string _bankaddress = "";
        private string _problem = "";
        private string _answer = "";
        private float _removemoney = 0;
        private bool _state = true;
        private decimal? _money = 0;
        private decimal? _pay = 0;
        private decimal? _notpay = 0;
        private int _parentid = 0;
        private DateTime _regtime = DateTime.Now;
        private string _lastip = "127.0.0.1";
        private DateTime _lasttime = DateTime.Now;
        private int? _gid = 0;
        private string _remark = "";
        private int _mobile = 0;
        private string _secretkey; //用户密钥
        private int _card = 0;
        private string _regDateFrom = "";
        private string _regDateTo = "";
        private float _moneyFrom = 0;
        private float _moneyTo = 0;
        private string _agentName = "";
        private int _agentID = 0;
        private string _djemail = "";
        /// <summary>
        /// duizhang, jiesuan and messageboard are plain ints that start at 0, with no range checks
        /// on assignment.
        /// </summary>
        private int _duizhang = 0;
        private int _jiesuan = 0;
        private int _messageboard = 0;
        #endregion Dataset
    }
}
