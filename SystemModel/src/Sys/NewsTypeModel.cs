/*
 * Names a news type with an id, a type string and a remark. Both strings strip apostrophes, equals
 * signs and double hyphens on set and get, start as "", and throw NullReferenceException when set
 * to null.
 */
using System;

namespace SystemModel.Sys
{
    public class NewsTypeModel
    {
        private int _id = 0;
        private string _type = "";
        private string _remark = "";

        public NewsTypeModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string type
        {
            set { _type = value.Replace("'", "").Replace("=", "").Replace("--", "");}
            get { return _type.Replace("'", "").Replace("=", "").Replace("--", "");}
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
    
      
}
