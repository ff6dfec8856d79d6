/*
 * Holds one game's settings as a plain data object: ids, server host and port, a game key,
 * currency data, path, NPC details, two area name and address pairs, and two string date bounds
 * used as search criteria. Most text properties strip apostrophes, equals signs and double hyphens
 * both when written and when read. groupid, npcName and the four Name/Address properties store and
 * return text exactly as given. A new instance has empty strings, zero numbers, a gameType of -1,
 * a preset currency name and a createDate taken from the clock when the object is built.
 */
using System;

namespace SystemModel.Game
{
    /// <summary>
    /// 实体类GameInfo 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class GameInfoModel
    {
        #region Model
        private int _id = 0;
        private string _gamename = "";
        /// <summary>
        /// Starts at -1, unlike every other int field here, which starts at 0; an instance whose
        /// gameType was never set reports -1.
        /// </summary>
        private int _gametype = -1;
        private string _groupid = "";
        private int _userid = 0;
        private int _sort = 0;
        private string _host = "";
        private int _port = 0;
        private string _gamekey = "";
        /// <summary>
        /// This is the only text field with a non-empty default, so Currency returns this name
        /// until the setter replaces it.
        /// </summary>
        private string _currency = "元宝"; //货币名称
        private int _version = 0;    //物品类别:0按元宝,1按铜旦
        private int _yuanbao = 0;    //元宝值
        private int _jfb = 0; //集服币
        private string _name1 = "";   //一体化点卡地区
        private string _address1 = ""; //一体化点卡地址
        private string _name2 = "";   //一体化话费地区
        private string _address2 = ""; //一体化话费地址
        private string _gamepath = "";
        private string _npcname = "";
        private string _npccoordinates = "";
        /// <summary>
        /// Evaluated per instance when the object is constructed, so the value is that moment in
        /// local time unless createDate is assigned later.
        /// </summary>
        private DateTime _createdate = DateTime.Now;
        /// <summary>
        /// Kept as a string, so no date format is checked here; the property only removes the
        /// listed characters.
        /// </summary>
        private string _regDateFrom = "";   //搜索条件，注册时间起
        private string _regDateTo = "";     //搜索条件，注册时间止
        private int _TempletID = 0; //引用模板ID
        #endregion Model

        #region 实体属性
        public GameInfoModel()
        { }

        public string Currency
        {
            // The Replace calls run in sequence, so their order matters: in "a-'-b" the apostrophe
            // goes first, leaving "a--b", which the last call turns into "ab". A null value throws
            // NullReferenceException because Replace is called on it.
            set { _currency = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _currency.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public string groupid 
        {
            set { _groupid = value; }
            get { return _groupid; }
        }
        public int Version
        {
            set { _version = value; }
            get { return _version; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string gameName
        {
            // Replace on "--" scans left to right without overlap, so a run of three hyphens keeps
            // one: "x---y" becomes "x-y", while "x----y" becomes "xy".
            set { _gamename = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gamename.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public int gameType
        {
            set { _gametype = value; }
            get { return _gametype; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int sort
        {
            set { _sort = value; }
            get { return _sort; }
        }
        public string host
        {
            // The same stripping applies here, so "a=b" is stored and returned as "ab"; a single
            // hyphen, as in "a-b", survives.
            set { _host = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _host.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public int port
        {
            set { _port = value; }
            get { return _port; }
        }
        public string gameKEY
        {
            set { _gamekey = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gamekey.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public int yuanbao
        {
            set { _yuanbao = value; }
            get { return _yuanbao; }
        }
        public string gamePath
        {
            set { _gamepath = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _gamepath.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        /// <summary>
        /// No stripping here, unlike npcCoordinates below, and a null value is stored and returned
        /// as null.
        /// </summary>
        public string npcName
        {
            set { _npcname = value; }
            get { return _npcname; }
        }


        public string npcCoordinates
        {
            set { _npccoordinates = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _npccoordinates.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public DateTime createDate
        {
            set { _createdate = value; }
            get { return _createdate; }
        }

        /// <summary>
        /// 注册时间搜索条件，起
        /// </summary>
        public string regDateFrom
        {
            // Both getter and setter strip, so the single hyphens in a value like "a-b-c" survive,
            // while any "=" or "'" is removed.
            get { return _regDateFrom.Replace("'", "").Replace("=", "").Replace("--", ""); }
            set { _regDateFrom = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// 注册时间搜索条件，止
        /// </summary>
        public string regDateTo
        {
            get { return _regDateTo.Replace("'", "").Replace("=", "").Replace("--", ""); }
            set { _regDateTo = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        /// <summary>
        /// 引用模板ID
        /// </summary>
        public int TempletID 
        {
            set { _TempletID = value; }
            get { return _TempletID; }
        }
        public int Jfb
        {
            set { _jfb = value; }
            get { return _jfb; }
        }
        /// <summary>
        /// Name1 through Address2 pass values straight through, with no stripping, and accept null.
        /// </summary>
        public string Name1
        {
            get
            {
                return _name1;
            }
            set
            {
                _name1 = value;
            }
        }
        public string Address1
        {
            get
            {
                return _address1;
            }
            set
            {
                _address1 = value;
            }
        }
        public string Name2
        {
            get
            {
                return _name2;
            }
            set
            {
                _name2 = value;
            }
        }
        public string Address2
        {
            get
            {
                return _address2;
            }
            set
            {
                _address2 = value;
            }
        }



        #endregion
    }
}
