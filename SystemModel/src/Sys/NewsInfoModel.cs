/*
 * Holds one news item (id, agent, status, type, title, content, author, time) together with paging
 * values for listing such items. The paging properties are independent settable values: nothing
 * here computes PageTotal from RecordCount and PageSize. Only auther is filtered, losing
 * apostrophes, equals signs and double hyphens. time defaults to the moment of construction.
 */
using System;

namespace SystemModel.Sys
{
    /// <summary>
    /// 实体类NewsInfoModel 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class NewsInfoModel
    {
        #region Model
        private int _newsid = 0;
        private int _agentid = 0;
        private int _status = 0;
        private int _typeid = 0;
        private string _title = "";
        private string _content = "";
        private string _auther = "";
        private DateTime _time = DateTime.Now;
        #endregion Model

        #region 实体属性

        public NewsInfoModel()
        { }

        public int newsID
        {
            set { _newsid = value; }
            get { return _newsid; }
        }

        public int agentID
        {
            set { _agentid = value; }
            get { return _agentid; }
        }

        public int status
        {
            set { _status = value; }
            get { return _status; }
        }

        /// <summary>
        /// 类别ID
        /// </summary>
        public int typeID
        {
            set { _typeid = value; }
            get { return _typeid; }
        }
        /// <summary>
        /// title and content pass through unfiltered, so apostrophes, equals signs and hyphens in
        /// them are kept.
        /// </summary>
        public string title
        {
            set { _title = value; }
            get { return _title; }
        }
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
        public string auther
        {
            // Null input throws NullReferenceException, because Replace is called on the value.
            set { _auther = value.Replace("'", "").Replace("=", "").Replace("--", ""); }
            get { return _auther.Replace("'", "").Replace("=", "").Replace("--", ""); }
        }
        public DateTime time
        {
            set { _time = value; }
            get { return _time; }
        }

        /// <summary>
        /// Paging starts at page number 0 with a page size of 6.
        /// </summary>
        private int m_PageNum = 0;
        private int m_PageSize = 6;
        /// <summary>
        /// PageTotal is stored, not derived. With RecordCount 13 and PageSize 6, a caller would
        /// have to set it to 3 (13/6 rounded up) itself.
        /// </summary>
        private int m_PageTotal = 0;
        private int m_RecordCount = 0;
        /// <summary>
        /// 当前页数
        /// </summary>
        public int PageNum
        {
            set { m_PageNum = value; }
            get { return m_PageNum; }
        }
        /// <summary>
        /// 分页容量
        /// </summary>
        public int PageSize
        {
            set { m_PageSize = value; }
            get { return m_PageSize; }
        }
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount
        {
            set { m_RecordCount = value; }
            get { return m_RecordCount; }
        }
        /// <summary>
        /// 总页数
        /// </summary>
        public int PageTotal
        {
            set { m_PageTotal = value; }
            get { return m_PageTotal; }
        }
        #endregion
    }
}
