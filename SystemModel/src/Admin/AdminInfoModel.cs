/*
 * Holds one admin account's fields and only stores them, apart from removing certain characters.
 * Each string property removes every apostrophe, equals sign and double hyphen, both when it is
 * set and when it is read. Ints and the DateTime pass through unchanged. Passing null to any
 * string setter throws NullReferenceException from Replace. Because every string field starts as
 * "", the getters never return null.
 */
using System;

namespace SystemModel.Admin
{
    public class AdminInfoModel
    {
        private int _id = 0;
        private string _username = "";
        private string _password = "";
        private int _type = 0;
        private string _lastip = "";
        /// <summary>
        /// Defaults to the local time when the object is constructed, not to DateTime.MinValue.
        /// </summary>
        private DateTime _lasttime = DateTime.Now;
        private string _limit = "";
        private string _remark = "";

        public AdminInfoModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string userName
        {
            // The removals run in this order: apostrophe, then equals sign, then double hyphen. So
            // "-'-" becomes "--" after the first pass and is then removed entirely, leaving "".
            set { _username = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _username.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string password
        {
            set { _password = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _password.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public int type
        {
            set { _type = value; }
            get { return _type; }
        }

        public string lastIP
        {
            set { _lastip = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _lastip.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public DateTime lastTime
        {
            set { _lasttime = value; }
            get { return _lasttime; }
        }

        public string limit
        {
            set { _limit = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _limit.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
}
