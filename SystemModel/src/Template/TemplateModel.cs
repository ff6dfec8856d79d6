/*
 * Holds one recharge template: the creating user, the game and currency it applies to, NPC name
 * and coordinates, several ratios and on/off switches, gift configuration strings, two area name
 * and address pairs, and one string per payment channel. Every property is a plain pass-through
 * with no defaults and no checks. String members start as null and int members as 0. Any int is
 * accepted for the 0/1 switches and for PresentationType. [Serializable] lets runtime
 * serialization copy every private field.
 */
using System;
namespace SystemModel.Template
{
	/// <summary>
	/// TemplateModel:模板表
	/// </summary>
	[Serializable]
	public class TemplateModel
	{
		public TemplateModel()
		{}
        #region Model
        /// <summary>
        /// No field has an initialiser, unlike GameInfoModel, so a new TemplateModel has null
        /// strings and zero ints.
        /// </summary>
        private int _id;
        private int _userid;
        private string _templatename;
        private int _gametype;
        private string _gamename;
        private int _currencytype;
        /// <summary>
        /// There is no default currency name here, unlike GameInfoModel, where the currency field
        /// starts non-empty.
        /// </summary>
        private string _currencyname;
        private string _npcname;
        private string _npccoordinate;
        /// <summary>
        /// The ratios are ints, so a fractional ratio such as 1.5 cannot be held; only whole
        /// numbers fit.
        /// </summary>
        private int _rechargeproportion;
        /// <summary>
        /// The switch fields are ints, not bools, so a value other than 0 or 1 is stored unchanged.
        /// </summary>
        private int _ispresentation;
        /// <summary>
        /// An int although the property is named ShowName, so it holds a number, not display text.
        /// </summary>
        private int _showname;
        private string _scriptname;
        private int _reproportion;
        private int _isintegration;
        /// <summary>
        /// This ratio is separate from _reproportion and _rechargeproportion; the three are
        /// independent and none is derived from another.
        /// </summary>
        private int _inproportion;
        private string _name1;
        private string _address1;
        private string _name2;
        private string _address2;
        private int _isincentivegift;
        /// <summary>
        /// The whole gift rule list is kept as one string; this class neither splits nor validates
        /// it.
        /// </summary>
        private string _incentivegift;
        private int _isrechargemoneygift;
        private string _rechargemoney;
        /// <summary>
        /// Spelled _incentivemonye, matching the IncentiveMonye property; any mapping by name has
        /// to use this spelling.
        /// </summary>
        private int _incentivemonye;
        /// <summary>
        /// An int count; zero and negative values are not rejected.
        /// </summary>
        private int _tiqunum;
        private int _presentationtype;
        /// <summary>
        /// From here to _dxzf there is one string per payment channel; this class defines no format
        /// for their content.
        /// </summary>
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
        /// A string, not a DateTime, so any text, including null, is accepted and nothing is
        /// parsed.
        /// </summary>
        private string _addtime;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            // Nothing in the class assigns ID, so a new instance reports 0 until it is set.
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
        public string TemplateName
        {
            set{ _templatename=value;}
            get{return _templatename;}
        }
        /// <summary>
        /// 游戏类型
        /// </summary>
        public int gametype
        {
            set{ _gametype=value;}
            get{return _gametype;}
        }
        /// <summary>
        /// 游戏名称
        /// </summary>
        public string GameName
        {
            set{ _gamename=value;}
            get{return _gamename;}
        }
        /// <summary>
        /// 货币类型(0铜旦-1元宝)
        /// </summary>
        public int CurrencyType
        {
            // Nothing here stops values other than the two listed in the summary.
            set{ _currencytype=value;}
            get{return _currencytype;}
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
        /// NPC名字
        /// </summary>
        public string NPCName
        {
            set{ _npcname=value;}
            get{return _npcname;}
        }
        /// <summary>
        /// NPC坐标
        /// </summary>
        public string NPCCoordinate
        {
            set{ _npccoordinate=value;}
            get{return _npccoordinate;}
        }
        /// <summary>
        /// 充值比例
        /// </summary>
        public int RechargeProportion
        {
            // There is no lower bound: 0 and negative ratios are stored as given.
            set{ _rechargeproportion=value;}
            get{return _rechargeproportion;}
        }
        /// <summary>
        /// 是否开启赠送(0关闭1开启)
        /// </summary>
        public int IsPresentation
        {
            set{ _ispresentation=value;}
            get{return _ispresentation;}
        }
        /// <summary>
        /// 显示名称
        /// </summary>
        public int ShowName
        {
            set{ _showname=value;}
            get{return _showname;}
        }
        /// <summary>
        /// 模板脚本名称
        /// </summary>
        public string ScriptName
        {
            set{ _scriptname=value;}
            get{return _scriptname;}
        }
        /// <summary>
        /// 软链充值比例
        /// </summary>
        public int ReProportion
        {
            set{ _reproportion=value;}
            get{return _reproportion;}
        }
        /// <summary>
        /// 是否开启推广一体(0关闭1开启)
        /// </summary>
        public int IsIntegration
        {
            // Setting this switch to 0 leaves InProportion and the name and address properties
            // untouched; they keep their values.
            set{ _isintegration=value;}
            get{return _isintegration;}
        }
        /// <summary>
        /// 推广一体充值比例
        /// </summary>
        public int InProportion
        {
            set{ _inproportion=value;}
            get{return _inproportion;}
        }
        /// <summary>
        /// 一体点卡地方名字(如:安徽[阜阳电信])
        /// </summary>
        public string name1
        {
            set{ _name1=value;}
            get{return _name1;}
        }
        /// <summary>
        /// 一体点卡地方地址
        /// </summary>
        public string address1
        {
            set{ _address1=value;}
            get{return _address1;}
        }
        /// <summary>
        /// 一体话费地方名字(如:安徽[阜阳电信])
        /// </summary>
        public string name2
        {
            set{ _name2=value;}
            get{return _name2;}
        }
        /// <summary>
        /// 一体话费地方地址
        /// </summary>
        public string address2
        {
            set{ _address2=value;}
            get{return _address2;}
        }
        /// <summary>
        /// 是否开启充值集(0关闭1开启)
        /// </summary>
        public int IsIncentivegift
        {
            // As with the other switches, turning this off does not clear Incentivegift; the two
            // are stored independently.
            set{ _isincentivegift=value;}
            get{return _isincentivegift;}
        }
        /// <summary>
        /// 充值集配置(格式:充值金额*充赠比例*奖励物品)
        /// </summary>
        public string Incentivegift
        {
            // Stored verbatim; the '*'-separated layout in the summary is not checked, so text
            // without '*' is kept as it is.
            set{ _incentivegift=value;}
            get{return _incentivegift;}
        }
        /// <summary>
        /// 是否开启充值送(0关闭1开启)
        /// </summary>
        public int IsRechargeMoneyGift
        {
            set{ _isrechargemoneygift=value;}
            get{return _isrechargemoneygift;}
        }
        /// <summary>
        /// 充值送配置(格式:充值金额*赠送金额)
        /// </summary>
        public string RechargeMoney
        {
            // Like Incentivegift, this is a single string whose '*' layout is not checked, and it
            // can hold text while IsRechargeMoneyGift is 0.
            set{ _rechargemoney=value;}
            get{return _rechargemoney;}
        }
        /// <summary>
        /// 集市NPC身上的金额(一体)
        /// </summary>
        public int IncentiveMonye
        {
            set{ _incentivemonye=value;}
            get{return _incentivemonye;}
        }
        /// <summary>
        /// 提取角色条数
        /// </summary>
        public int tiqunum
        {
            set{ _tiqunum=value;}
            get{return _tiqunum;}
        }
        /// <summary>
        /// 赠送方式（0包卡点卡话费不赠送；1点卡话费零售赠送比例；2话费零售赠送比例；3点卡话费批发赠送比例；4话费批发赠送比例）
        /// </summary>
        public int PresentationType
        {
            // Values outside the range in the summary are stored without error.
            set{ _presentationtype=value;}
            get{return _presentationtype;}
        }
        /// <summary>
        /// 网银支付
        /// </summary>
        public string wyzf
        {
            // Each channel property is a plain string that stays null if it is never set.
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
        /// 操作时间
        /// </summary>
        public string addtime
        {
            set{ _addtime=value;}
            get{return _addtime;}
        }
        #endregion Model

	}
}
