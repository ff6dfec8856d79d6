/*
 * Carries one withdrawal record as plain properties over private fields, with only the language's
 * defaults, so amounts start at 0 and the two time fields start as null. Each property reads and
 * writes its field directly. The three amounts are set independently, and the class does no
 * arithmetic between them.
 */
using System;

namespace SystemModel.Tixian
{
    /// <summary>
    /// [Serializable] lets runtime serializers that honour the attribute write out all eight
    /// private fields.
    /// </summary>
    [Serializable]
    public class tixian
    {
        /// <summary>
        /// 申请时系统抽取用户金额
        /// </summary>
        public tixian() { }
        private int _id;
        private int _userid;
        private decimal _money;
        /// <summary>
        /// Times are kept as text, so nothing here checks their format, and an unset time reads as
        /// null.
        /// </summary>
        private string _createtime;
        private int _ischeck;
        private string _checktime;
        private decimal _shouxufei;
        private decimal _actmoney;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        /// <summary>
        /// 提现金额
        /// </summary>
        public decimal money
        {
            get { return _money; }
            set { _money = value; }
        }
        /// <summary>
        /// 申请时间
        /// </summary>
        public string createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        /// <summary>
        /// 是否审批
        /// </summary>
        public int ischeck
        {
            get { return _ischeck; }
            set { _ischeck = value; }
        }
        /// <summary>
        /// 审批时间
        /// </summary>
        public string checktime
        {
            get { return _checktime; }
            set { _checktime = value; }
        }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal shouxufei
        {
            get { return _shouxufei; }
            set { _shouxufei = value; }
        }
        /// <summary>
        /// 实际收到
        /// </summary>
        public decimal actmoney
        {
            get { return _actmoney; }
            set { _actmoney = value; }
        }
    }
}
