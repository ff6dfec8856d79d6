/*
 * Holds one pay-list entry: id, name, type, network, parent, a money list string, two percentages,
 * cost, a top-list value, sort order and a remark. Most numeric fields are nullable, so an absent
 * value is kept as null rather than being turned into 0. topList and sort start at 0; the other
 * nullable fields start at null. None of the properties checks or filters its value.
 */
namespace SystemModel.Paylist
{
    /// <summary>
    /// 实体类payListModel 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class payListModel
    {
        #region Model
        private int _id;
        private string _pname;
        private int? _type;
        private string _network;
        private string _parent;
        /// <summary>
        /// The whole money list is kept as one string; nothing here splits or validates it.
        /// </summary>
        private string _moneylist;
        /// <summary>
        /// decimal? keeps a rate such as 0.95 exact and also allows no value at all, unlike the
        /// float percentage in UserPriceModel.
        /// </summary>
        private decimal? _percentage;
        private decimal? _agentpercentage;
        /// <summary>
        /// Initialised to 0, so topList and sort are non-null on a new instance unless set to null
        /// explicitly.
        /// </summary>
        private int? _toplist = 0;
        private decimal? _cost;
        private int? _sort = 0;
        private string _remark;

        #endregion Model

        #region 实体属性

        public payListModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string pname
        {
            set { _pname = value; }
            get { return _pname; }
        }

        public int? type
        {
            set { _type = value; }
            get { return _type; }
        }

        public string network
        {
            set { _network = value; }
            get { return _network; }
        }

        public string parent
        {
            set { _parent = value; }
            get { return _parent; }
        }

        public string moneyList
        {
            set { _moneylist = value; }
            get { return _moneylist; }
        }

        public decimal? percentage
        {
            set { _percentage = value; }
            get { return _percentage; }
        }

        public decimal? agentPercentage
        {
            set { _agentpercentage = value; }
            get { return _agentpercentage; }
        }
        public int? topList
        {
            set { _toplist = value; }
            get { return _toplist; }
        }
        
        public decimal? cost
        {
            set { _cost = value; }
            get { return _cost; }
        }
        public int? sort
        {
            set { _sort = value; }
            get { return _sort; }
        }

        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        #endregion
    }
}
