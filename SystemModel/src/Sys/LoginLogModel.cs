/*
 * Plain data holder for one login-log entry. Each public property reads and writes its own private
 * field without checks. Numbers start at 0 and strings at empty, while lastTime defaults to the
 * moment of construction. An entry saved without setting lastTime therefore records when the model
 * was created.
 */
using System;

namespace SystemModel.Sys
{
    /// <summary>
    /// 登录日志（type：2代理，3商户）
    /// </summary>
    public class LoginLogModel
    {
        public LoginLogModel()
        { }
        private int _id = 0;
        /// <summary>
        /// admin_Default writes 1 here for administrator logins, next to the 2 and 3 listed in the
        /// class summary.
        /// </summary>
        private int _type = 0;
        private int _userid = 0;
        private string _lastip = "";
        private DateTime _lasttime = DateTime.Now;
        private string _address = "";
        private string _remark = "";
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int type
        {
            set { _type = value; }
            get { return _type; }
        }
        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string lastIP
        {
            set { _lastip = value; }
            get { return _lastip; }
        }
        public DateTime lastTime
        {
            set { _lasttime = value; }
            get { return _lasttime; }
        }
        public string address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
    }
}
