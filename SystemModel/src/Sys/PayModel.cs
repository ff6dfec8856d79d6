/*
 * Gathers a game id, a game account name, a pay type, a jiangli value and a qq string. Only
 * gameUserName is stripped of apostrophes, equals signs and double hyphens.
 */
using System;

namespace SystemModel.Sys
{
    public class PayModel
    {
        private int _gameID = 0;
        private string _gameUserName = "";
        private int _payType = 0;
        private int _jiangli = 0;
        private string _qq = "";

        public PayModel()
        { }

        public int gameID
        {
            set { _gameID = value; }
            get { return _gameID; }
        }

        public string gameUserName
        {
            set { _gameUserName = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gameUserName.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public int payType
        {
            set { _payType = value; }
            get { return _payType; }
        }
        public int jiangli
        {
            set { _jiangli = value; }
            get { return _jiangli; }
        }
        public string qq
        {
            // qq is stored exactly as given and accepts null, so its getter may return null after
            // such an assignment.
            set { _qq = value; }
            get { return _qq; }
        }
    }
}
