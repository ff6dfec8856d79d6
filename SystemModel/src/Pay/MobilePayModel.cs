/*
 * Describes a mobile payment option with a name, a network, a float percentage and cost, a sort
 * order and a remark. The three string properties strip apostrophes, equals signs and double
 * hyphens on set and get.
 */
using System;

namespace SystemModel.Pay
{
    public class MobilePayModel
    {
        private int _id;
        /// <summary>
        /// _name, _network and _remark have no initializer and start as null, so their getters
        /// throw NullReferenceException until each has been assigned a non-null value.
        /// </summary>
        private string _name;
        private string _network;
        private float _percentage;
        private float _cost;
        private int _sort;
        private string _remark;

        public MobilePayModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string name
        {
            set { _name = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _name.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public string network
        {
            set { _network = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _network.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }

        public float percentage
        {
            // percentage and cost are stored as given; no range and no relation between them is
            // enforced.
            set { _percentage = value; }
            get { return _percentage; }
        }

        public float cost
        {
            set { _cost = value; }
            get { return _cost; }
        }

        public int sort
        {
            set { _sort = value; }
            get { return _sort; }
        }

        public string remark
        {
            set { _remark = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _remark.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
    }
}
