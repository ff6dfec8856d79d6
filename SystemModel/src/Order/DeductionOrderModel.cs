/*
 * Describes one deduction order: its id, agent and user ids, card and mobile counts, creation time
 * and order number. The numeric properties pass values through unchecked, so negative counts are
 * accepted. createDate defaults to the moment of construction. orderNo is the only filtered
 * property.
 */
using System;

namespace SystemModel.Order
{
    /// <summary>
    /// 实体类DeductionOrderModel 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class DeductionOrderModel
    {
        #region Model
        private int _id = 0;
        private int _agentid = 0;
        private int _userid = 0;
        private int _cardcount = 0;
        private int _mobilecount = 0;
        private DateTime _createdate = DateTime.Now;
        private string _orderNo = "";

        #endregion Model

        #region 实体属性
        public DeductionOrderModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int agentID
        {
            set { _agentid = value; }
            get { return _agentid; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int cardCount
        {
            set { _cardcount = value; }
            get { return _cardcount; }
        }
        public int mobileCount
        {
            set { _mobilecount = value; }
            get { return _mobilecount; }
        }
        public DateTime createDate
        {
            set { _createdate = value; }
            get { return _createdate; }
        }
        public string orderNo
        {
            // Strips apostrophes, equals signs and double hyphens on both write and read, so
            // "A'01" becomes "A01". A null value throws NullReferenceException.
            set { _orderNo = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _orderNo.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        #endregion
    }
}
