using System;

namespace SystemModel.PaylistBank
{
	/// <summary>
	/// 实体类
	/// </summary>
	[Serializable]
	public class paylist_bank
	{
		#region Private members

		/// <summary>
		/// [Serializable] lets the runtime formatters copy these private fields, so renaming one
		/// changes the serialized form. The strings start null and are stored as given.
		/// </summary>
		private int _id;
		private string _bankname;
		private string _bankcode;
		private string _portcode;
		private int _status;


		#endregion Private members


		#region Public properties
		/// <summary>
		/// 银行ID
		/// </summary>
		public int id
		{
			get{return _id;}
			set{_id=value;}
		}
		/// <summary>
		/// 银行名称
		/// </summary>
		public string bankname
		{
			get{return _bankname;}
			set{_bankname=value;}
		}
		/// <summary>
		/// 银行代码
		/// </summary>
		public string bankcode
		{
			get{return _bankcode;}
			set{_bankcode=value;}
		}
		/// <summary>
		/// 通道
		/// </summary>
		public string portcode
		{
			get{return _portcode;}
			set{_portcode=value;}
		}
		/// <summary>
		/// 状态
		/// </summary>
		public int status
		{
			get{return _status;}
			set{_status=value;}
		}

		#endregion Public properties

	}
}
