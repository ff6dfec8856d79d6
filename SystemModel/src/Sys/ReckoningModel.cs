/*
 * Records one reckoning for a user with a type code, a status, a remark, a date and a
 * dateBegin/dateEnd text pair. The three strings strip apostrophes, equals signs and double
 * hyphens on set and get. They start as "", so they never read as null.
 */
using System;

namespace SystemModel.Sys
{
    public class ReckoningModel
    {
        private int _id = 0;
        /// <summary>
        /// types starts at -1 rather than 0, so an unset type is distinguishable from type 0.
        /// </summary>
        private int _types = -1;
        private int _userid = 0;
        private string _remark = "";
        private int _status = 0;
        private DateTime _date = DateTime.Now;
        private string _datebegin = "";
        private string _dateend = "";

        public ReckoningModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int types
        {
            set { _types = value; }
            get { return _types; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        /// <summary>
        /// Status is capitalised, unlike the other properties, so case-sensitive lookups by name
        /// must use this exact spelling.
        /// </summary>
        public int Status
        {
            set { _status = value; }
            get { return _status; }
        }

        public DateTime date
        {
            set { _date = value; }
            get { return _date; }
        }

        public string dateBegin
        {
            // The range bounds stay as text and are not checked to be dates or to be in order.
            set { _datebegin = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _datebegin.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string dateEnd
        {
            set { _dateend = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _dateend.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
}
