/*
 * Holds one agent's account, contact, bank and balance fields, plus a dateBegin/dateEnd pair kept
 * as strings. Nearly every string property strips apostrophes, equals signs and double hyphens on
 * both set and get; bankType is the one string stored and returned exactly as given. Each string
 * field starts as "", so a getter returns "" rather than null before its setter is called. A null
 * passed to a stripping setter throws NullReferenceException. Money amounts are float, and the two
 * timestamps default to the time of construction.
 */
using System;

namespace SystemModel.Agent
{
    public class AgentInfoModel
    {
        private int _id = 0;
        private string _agentname = "";
        private string _name = "";
        private string _password = "";
        private string _idCard = "";
        private string _email = "";
        private string _qq = "";
        private string _tel = "";
        private string _postcode = "";
        private string _address = "";
        private string _listip = "";
        /// <summary>
        /// listTime and regTime each call DateTime.Now in their own initializer, so the two
        /// defaults can differ slightly.
        /// </summary>
        private DateTime _listtime = DateTime.Now;
        private DateTime _regtime = DateTime.Now;
        /// <summary>
        /// The three float amounts are independent fields: nothing here ties notPay to money and
        /// pay, and nothing bounds any of them.
        /// </summary>
        private float _money = 0f;
        private float _pay = 0f;
        private float _notpay = 0f;
        private string _banktype = "";
        private string _bankuser = "";
        private string _bankcard = "";
        private string _bankaddress = "";
        private string _datebegin = "";
        private string _dateend = "";

        public AgentInfoModel()
        {}

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string agentName
        {
            // A run of hyphens loses them in pairs, so "a---b" is stored as "a-b" and "a----b" as
            // "ab".
            set { _agentname = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            // Reading repeats the removal, which leaves a value that already went through the
            // setter unchanged, because one pass leaves no apostrophe, no equals sign and no two
            // adjacent hyphens.
            get { return _agentname.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string Name
        {
            set { _name = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _name.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string password
        {
            set { _password = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _password.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string idCard
        {
            set { _idCard = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _idCard.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string email
        {
            set { _email = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _email.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string qq
        {
            set { _qq = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _qq.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string tel
        {
            set { _tel = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _tel.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string postCode
        {
            set { _postcode = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _postcode.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string address
        {
            set { _address = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _address.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string listIP
        {
            set { _listip = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _listip.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public DateTime listTime
        {
            set { _listtime = value; }
            get { return _listtime; }
        }

        public DateTime regTime
        {
            set { _regtime = value; }
            get { return _regtime; }
        }

        public float money
        {
            set { _money = value; }
            get { return _money; }
        }

        public float pay
        {
            set { _pay = value; }
            get { return _pay; }
        }

        public float notPay
        {
            set { _notpay = value; }
            get { return _notpay; }
        }

        public string bankType
        {
            // Unlike the other strings, bankType is neither stripped nor dereferenced. It accepts
            // null, apostrophes, equals signs and hyphens exactly as given, so its getter can
            // return null.
            set { _banktype = value; }
            get { return _banktype; }
        }

        public string bankUser
        {
            set
            {
                // Card numbers and account names lose the same three patterns before storage; for
                // example, "12=34" is stored as "1234".
                _bankuser = value.Replace("'", "").Replace("=", "").Replace("--", "");
            }
            get { return _bankuser.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string bankCard
        {
            set
            {
                _bankcard = value.Replace("'", "").Replace("=", "").Replace("--", "");
            }
            get { return _bankcard.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string bankAddress
        {
            set
            {
                _bankaddress = value.Replace("'", "").Replace("=", "").Replace("--", "");
            }
            get { return _bankaddress.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string dateBegin
        {
            // Kept as free text and never parsed into a DateTime here. Single hyphens survive and
            // only doubled ones are removed.
            set { _datebegin = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _datebegin.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string dateEnd
        {
            set { _dateend = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _dateend.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
}
