/*
 * Describes one payment entry: name and network text, a parent and a moneyList string, float rates
 * and cost, a remark, and ints for jiangli, sort order, status, owner user and pid. The five
 * string properties strip apostrophes, equals signs and double hyphens on both set and get. They
 * start as "", so they never read as null, and a null given to their setters throws
 * NullReferenceException. Numeric fields are stored as given, with no range checks.
 */
using System;

namespace SystemModel.Game
{
    public class PayListModel
    {
        private int _id = 0;
        private string _pname = "";
        private string _network = "";
        private string _parent = "";
        private string _moneylist = "";
        /// <summary>
        /// percentage, agentPercentage and cost are separate floats; nothing here relates one to
        /// another or bounds them.
        /// </summary>
        private float _percentage = 0f;
        private float _agentPercentage = 0f;
        private float _cost = 0f;
        private string _remark = "";
        private int _jiangli = 0;
        private int _sort = 0;
        /// <summary>
        /// status, userID and pid start at 0, so an unset object cannot be told apart from one
        /// explicitly set to 0.
        /// </summary>
        private int _status = 0;
        private int _userID = 0;
        private int _pid = 0;

        public PayListModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string pname
        {
            set { _pname = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _pname.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string network
        {
            set { _network = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _network.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string parent
        {
            set { _parent = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _parent.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string moneyList
        {
            // moneyList is a single string. Separators other than apostrophe or equals sign pass
            // through, but a "--" separator is removed, so "10--20" becomes "1020".
            set { _moneylist = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _moneylist.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public float percentage
        {
            set { _percentage = value; }
            get { return _percentage; }
        }

        public float agentPercentage
        {
            set { _agentPercentage = value; }
            get { return _agentPercentage; }
        }

        public float cost
        {
            set { _cost = value; }
            get { return _cost; }
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public int jiangli
        {
            set { _jiangli = value; }
            get { return _jiangli; }
        }

        public int sort
        {
            set { _sort = value; }
            get { return _sort; }
        }

        public int pid
        {
            set { _pid = value; }
            get { return _pid; }
        }

        public int userID
        {
            set { _userID = value; }
            get { return _userID; }
        }

        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
    }
}
