/*
 * Holds a template variant that pairs recharge settings with database connection data: database
 * type, name, port, user and password, a yselsql string, and the same per-channel payment strings
 * as TemplateModel. All properties pass values through unchanged, with no defaults or checks, so
 * strings start as null and ints at 0. Some names differ only in case from TemplateModel (id
 * versus ID, templatename versus TemplateName), which matters to any case-sensitive mapping by
 * name.
 */
using System;
namespace SystemModel.Template
{
	/// <summary>
	/// TemplateSQLModel:模板表
	/// </summary>
	[Serializable]
	public class TemplateSQLModel
	{
		public TemplateSQLModel()
		{}
        #region Model
        private int _id;
        private int _userid;
        private string _templatename;
        private string _currencyname;
        private int _reproportion;
        /// <summary>
        /// Stored as a bare int; no mapping from numbers to database kinds appears here.
        /// </summary>
        private int _databasetype;
        private string _databasename;
        /// <summary>
        /// Any int is accepted, including 0, negative values and values above 65535, the top of the
        /// TCP port range.
        /// </summary>
        private int _databaseport;
        private string _dbuser;
        /// <summary>
        /// Held as a plain string like every other field, and included when the object is
        /// serialized, since the class is [Serializable].
        /// </summary>
        private string _dbpassword;
        /// <summary>
        /// yselsql is stored as given; nothing here parses or checks the text.
        /// </summary>
        private string _yselsql;
        /// <summary>
        /// The summary gives the same 0-4 coding as TemplateModel, and it is not enforced here
        /// either.
        /// </summary>
        private int _presentationtype;
        private string _wyzf;
        private string _zfb;
        private string _cft;
        private string _ltczk;
        private string _szxqgk;
        private string _szxdfk;
        private string _sdykt;
        private string _jwykt;
        private string _qbk;
        private string _ztykt;
        private string _jyykt;
        private string _wmykt;
        private string _wyykt;
        private string _shykt;
        private string _dxczk;
        private string _thykt;
        private string _wyzfk;
        private string _wyqsczk;
        private string _gyykt;
        private string _zyykt;
        private string _txykt;
        private string _dxzf;
        /// <summary>
        /// Declared at the end here but near the top in TemplateModel; field order has no effect on
        /// the properties.
        /// </summary>
        private int _gametype;
        private string _addtime;
        public int id
        {
            set{ _id=value;}
            get{return _id;}
        }
        /// <summary>
        /// 创建用户ID
        /// </summary>
        public int UserId
        {
            set{ _userid=value;}
            get{return _userid;}
        }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string templatename
        {
            set{ _templatename=value;}
            get{return _templatename;}
        }
        /// <summary>
        /// 货币名称
        /// </summary>
        public string CurrencyName
        {
            set{ _currencyname=value;}
            get{return _currencyname;}
        }
        /// <summary>
        /// 充值比例
        /// </summary>
        public int ReProportion
        {
            // ReProportion here carries the summary that TemplateModel gives RechargeProportion,
            // and this class has no separate RechargeProportion.
            set{ _reproportion=value;}
            get{return _reproportion;}
        }
        /// <summary>
        /// databasetype
        /// </summary>
        public int databasetype
        {
            set{ _databasetype=value;}
            get{return _databasetype;}
        }
        /// <summary>
        /// databasename
        /// </summary>
        public string databasename
        {
            set{ _databasename=value;}
            get{return _databasename;}
        }
        /// <summary>
        /// databaseport
        /// </summary>
        public int databaseport
        {
            // No range check, so 0 is returned when the port was never set.
            set{ _databaseport=value;}
            get{return _databaseport;}
        }
        /// <summary>
        /// dbuser
        /// </summary>
        public string dbuser
        {
            set{ _dbuser=value;}
            get{return _dbuser;}
        }
        /// <summary>
        /// dbpassword
        /// </summary>
        public string dbpassword
        {
            set{ _dbpassword=value;}
            get{return _dbpassword;}
        }
        /// <summary>
        /// yselsql
        /// </summary>
        public string yselsql
        {
            set{ _yselsql=value;}
            get{return _yselsql;}
        }
        /// <summary>
        /// 赠送方式（0包卡点卡话费不赠送；1点卡话费零售赠送比例；2话费零售赠送比例；3点卡话费批发赠送比例；4话费批发赠送比例）
        /// </summary>
        public int PresentationType
        {
            set{ _presentationtype=value;}
            get{return _presentationtype;}
        }
        /// <summary>
        /// 网银支付
        /// </summary>
        public string wyzf
        {
            // The channel properties carry the same names as in TemplateModel, and each stays null
            // if it is never set.
            set{ _wyzf=value;}
            get{return _wyzf;}
        }
        /// <summary>
        /// 支付宝
        /// </summary>
        public string zfb
        {
            set{ _zfb=value;}
            get{return _zfb;}
        }
        /// <summary>
        /// 财付通
        /// </summary>
        public string cft
        {
            set{ _cft=value;}
            get{return _cft;}
        }
        /// <summary>
        /// 联通充值卡
        /// </summary>
        public string ltczk
        {
            set{ _ltczk=value;}
            get{return _ltczk;}
        }
        /// <summary>
        /// 神州行全国卡
        /// </summary>
        public string szxqgk
        {
            set{ _szxqgk=value;}
            get{return _szxqgk;}
        }
        /// <summary>
        /// 神州行地方卡
        /// </summary>
        public string szxdfk
        {
            set{ _szxdfk=value;}
            get{return _szxdfk;}
        }
        /// <summary>
        /// 盛大一卡通
        /// </summary>
        public string sdykt
        {
            set{ _sdykt=value;}
            get{return _sdykt;}
        }
        /// <summary>
        /// 久玩一卡充
        /// </summary>
        public string jwykt
        {
            set{ _jwykt=value;}
            get{return _jwykt;}
        }
        /// <summary>
        /// Q币卡
        /// </summary>
        public string qbk
        {
            set{ _qbk=value;}
            get{return _qbk;}
        }
        /// <summary>
        /// 征途一卡通
        /// </summary>
        public string ztykt
        {
            set{ _ztykt=value;}
            get{return _ztykt;}
        }
        /// <summary>
        /// 骏网一卡通
        /// </summary>
        public string jyykt
        {
            set{ _jyykt=value;}
            get{return _jyykt;}
        }
        /// <summary>
        /// 梦网一卡通
        /// </summary>
        public string wmykt
        {
            set{ _wmykt=value;}
            get{return _wmykt;}
        }
        /// <summary>
        /// 易宝一卡通
        /// </summary>
        public string wyykt
        {
            set{ _wyykt=value;}
            get{return _wyykt;}
        }
        /// <summary>
        /// 完美一卡通
        /// </summary>
        public string shykt
        {
            set{ _shykt=value;}
            get{return _shykt;}
        }
        /// <summary>
        /// 电信充值卡
        /// </summary>
        public string dxczk
        {
            set{ _dxczk=value;}
            get{return _dxczk;}
        }
        /// <summary>
        /// 天宏一卡通
        /// </summary>
        public string thykt
        {
            set{ _thykt=value;}
            get{return _thykt;}
        }
        /// <summary>
        /// 完美支付卡
        /// </summary>
        public string wyzfk
        {
            set{ _wyzfk=value;}
            get{return _wyzfk;}
        }
        /// <summary>
        /// 完美全时充值卡
        /// </summary>
        public string wyqsczk
        {
            set{ _wyqsczk=value;}
            get{return _wyqsczk;}
        }
        /// <summary>
        /// 光宇一卡通
        /// </summary>
        public string gyykt
        {
            set{ _gyykt=value;}
            get{return _gyykt;}
        }
        /// <summary>
        /// 纵游一卡通
        /// </summary>
        public string zyykt
        {
            set{ _zyykt=value;}
            get{return _zyykt;}
        }
        /// <summary>
        /// 天下一卡通
        /// </summary>
        public string txykt
        {
            set{ _txykt=value;}
            get{return _txykt;}
        }
        /// <summary>
        /// 短信支付
        /// </summary>
        public string dxzf
        {
            set{ _dxzf=value;}
            get{return _dxzf;}
        }
        /// <summary>
        /// gametype
        /// </summary>
        public int gametype
        {
            set{ _gametype=value;}
            get{return _gametype;}
        }
        /// <summary>
        /// addtime
        /// </summary>
        public string addtime
        {
            // A string, as in TemplateModel, so any text, including null, is accepted.
            set{ _addtime=value;}
            get{return _addtime;}
        }
        #endregion Model

	}
}
