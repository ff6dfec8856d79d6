namespace SystemModel.Game
{
	/// <summary>
	/// 实体类GroupsModel 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class GroupsModel
	{
		/// <summary>
		/// No string here is stripped, and all of them start null, so groupName, remark, QQ and
		/// telphone can be read back as null.
		/// </summary>
		public GroupsModel()
		{}
		#region Model
		private int _id;
		private string _groupname;
		private int _sort;
		private string _remark;
		private string _QQ;
		private string _telphone;
		private int _displaytype;
		private int _displaytel;
        /// <summary>
        /// Only userID has an explicit 0. The other ints also default to 0.
        /// </summary>
        private int _userid = 0;
		/// <summary>
		/// 游戏组编号
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 用户ID
		/// </summary>
        public int userID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 游戏组名
		/// </summary>
		public string groupName
		{
			set{ _groupname=value;}
			get{return _groupname;}
		}
		/// <summary>
		/// 排序
		/// </summary>
		public int sort
		{
			set{ _sort=value;}
			get{return _sort;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		/// <summary>
		/// QQ
		/// </summary>
		public string QQ
		{
			set{ _QQ=value;}
			get{return _QQ;}
		}
		/// <summary>
		/// 电话
		/// </summary>
		public string telphone
		{
			set{ _telphone=value;}
			get{return _telphone;}
		}
		/// <summary>
		/// 网页显示方式
		/// </summary>
		public int displaytype
		{
			set{ _displaytype=value;}
			get{return _displaytype;}
		}
		/// <summary>
		/// 网页是否显示电话
		/// </summary>
		public int displaytel
		{
			set{ _displaytel=value;}
			get{return _displaytel;}
		}
		#endregion Model
	}
}
