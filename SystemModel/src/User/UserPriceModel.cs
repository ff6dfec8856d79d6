/*
 * Holds one percentage per userID and pID, all four values passed straight through without
 * defaults or checks.
 */
namespace SystemModel.User
{
    /// <summary>
    /// 实体类UserPriceModel 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class UserPriceModel
    {
        #region Model
        private int _id;
        private int _userid;
        private int _pid;
        /// <summary>
        /// A float, not decimal as in payListModel, so a value like 0.1 is held only approximately.
        /// </summary>
        private float _percentage;

        #endregion Model

        #region 实体属性
        public UserPriceModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int pID
        {
            set { _pid = value; }
            get { return _pid; }
        }

        public float percentage
        {
            set { _percentage = value; }
            get { return _percentage; }
        }

        #endregion
    }
}
