/*
 * Carries one message-board entry: ids for the entry, game area and user, gamename, gamepassport,
 * QQ, complaint type and description, message time, sender IP and a state code. Every property
 * passes its value straight through with no defaults, so strings start as null and ints as 0.
 * messagetime is a string, so no date format is enforced. [Serializable] lets runtime
 * serialization copy all private fields.
 */
using System;
namespace SystemModel.Messageboard
{
	/// <summary>
	/// MessageboardModel:数据表MessageboardModel的实体类
	/// </summary>
	[Serializable]
	public class MessageboardModel
	{
		public MessageboardModel()
		{}
		#region Model
		private int _id;
		private int _gameareaid;
		private string _gamename;
		private string _gamepassport;
		private string _qq;
		private string _complaintstype;
		private string _detaileddescription;
		private string _messagetime;
		private string _userip;
		private int _state;
		private int _userid;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public int gameareaid
		{
			set{ _gameareaid=value;}
			get{return _gameareaid;}
		}
		public string gamename
		{
			set{ _gamename=value;}
			get{return _gamename;}
		}
		public string gamepassport
		{
			set{ _gamepassport=value;}
			get{return _gamepassport;}
		}
		public string QQ
		{
			set{ _qq=value;}
			get{return _qq;}
		}
		public string complaintstype
		{
			set{ _complaintstype=value;}
			get{return _complaintstype;}
		}
        public string detaileddescription
        {
            set { _detaileddescription = value; }
            get { return _detaileddescription; }
        }
		public string messagetime
		{
			set{ _messagetime=value;}
			get{return _messagetime;}
		}
		public string userip
		{
			set{ _userip=value;}
			get{return _userip;}
		}
		public int state
		{
			set{ _state=value;}
			get{return _state;}
		}
		public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		#endregion Model

	}
}
