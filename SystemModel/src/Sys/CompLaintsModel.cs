/*
 * Holds one feedback message and its reply as plain properties over private fields, with no
 * filtering or checks, so any string, null included, is accepted. The two type codes start at -1,
 * ids at 0, texts at "", and both dates at the time the instance was built.
 */
using System;
namespace SystemModel.Sys//默认的就是这样，指名了该类是相对于引用它的工程文件目录的命名空间
{
    /// <summary>
    /// 客户意见表
    /// </summary>
    public class CompLaintsModel
    {
        public CompLaintsModel()
        {
        }
        #region Model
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
        public int userType
        {
            set { _usertype = value; }
            get { return _usertype; }
        }
        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string sendMsg
        {
            set { _sendmsg = value; }
            get { return _sendmsg; }
        }
        public DateTime sendDate
        {
            set { _senddate = value; }
            get { return _senddate; }
        }
        public string replyMsg
        {
            set { _replymsg = value; }
            get { return _replymsg; }
        }
        public DateTime replyDate
        {
            set { _replydate = value; }
            get { return _replydate; }
        }
        #endregion Model

        #region Dataset
        private int _id = 0;
        private int _type = -1;
        private int _usertype = -1;
        private int _userid = 0;
        private string _sendmsg = "";
        private DateTime _senddate = DateTime.Now;
        private string _replymsg = "";
        /// <summary>
        /// replyDate also gets the construction time, so a fresh instance has a reply date even
        /// while replyMsg is still empty.
        /// </summary>
        private DateTime _replydate = DateTime.Now;
        #endregion Dataset
    }
}
