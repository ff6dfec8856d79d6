// Stand-in for the Wuqi.Webdiyer AspNetPager paging control (not available from a package
// registry): only the members the site's pages use. Renders first/previous/numbered/next/last
// links, either as URLs carrying the page number in the query string (UrlPaging) or as postback
// links that raise PageChanging.
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class PageChangingEventArgs : CancelEventArgs
    {
        private readonly int newPageIndex;

        public PageChangingEventArgs(int newPageIndex)
        {
            this.newPageIndex = newPageIndex;
        }

        /// <summary>要转到的页码（从1开始）</summary>
        public int NewPageIndex
        {
            get { return newPageIndex; }
        }
    }

    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    [DefaultEvent("PageChanging")]
    [ToolboxData("<{0}:AspNetPager runat=server></{0}:AspNetPager>")]
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private static readonly object EventPageChanging = new object();

        public AspNetPager() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>总记录数</summary>
        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value < 0 ? 0 : value; }
        }

        /// <summary>每页记录数，默认10</summary>
        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value < 1 ? 1 : value; }
        }

        /// <summary>当前页码（从1开始）</summary>
        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value < 1 ? 1 : value; }
        }

        /// <summary>总页数</summary>
        public int PageCount
        {
            get { return RecordCount == 0 ? 1 : (RecordCount + PageSize - 1) / PageSize; }
        }

        /// <summary>是否用URL（查询字符串）分页</summary>
        public bool UrlPaging
        {
            get { object o = ViewState["UrlPaging"]; return o != null && (bool)o; }
            set { ViewState["UrlPaging"] = value; }
        }

        /// <summary>URL分页时页码的查询参数名，默认"page"</summary>
        public string UrlPageIndexName
        {
            get { object o = ViewState["UrlPageIndexName"]; return o == null ? "page" : (string)o; }
            set { ViewState["UrlPageIndexName"] = value; }
        }

        /// <summary>
        /// This stub has only PageChanging, and it assigns CurrentPageIndex itself once no handler
        /// cancels; the real AspNetPager also offers a PageChanged event raised after the page
        /// changes, which this stub lacks.
        /// </summary>
        public event PageChangingEventHandler PageChanging
        {
            add { Events.AddHandler(EventPageChanging, value); }
            remove { Events.RemoveHandler(EventPageChanging, value); }
        }

        protected virtual void OnPageChanging(PageChangingEventArgs e)
        {
            PageChangingEventHandler handler = (PageChangingEventHandler)Events[EventPageChanging];
            if (handler != null)
                handler(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UrlPaging && Page != null)
            {
                int index;
                if (int.TryParse(Page.Request.QueryString[UrlPageIndexName], out index))
                    CurrentPageIndex = index;
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int index;
            if (!int.TryParse(eventArgument, out index))
                return;
            if (index < 1) index = 1;
            PageChangingEventArgs args = new PageChangingEventArgs(index);
            OnPageChanging(args);
            if (!args.Cancel)
                CurrentPageIndex = index;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = PageCount;
            int current = Math.Min(CurrentPageIndex, count);
            writer.Write("共" + RecordCount + "条 第" + current + "/" + count + "页 ");
            RenderLink(writer, 1, "首页", current != 1);
            RenderLink(writer, current - 1, "上一页", current > 1);
            int first = Math.Max(1, current - 5);
            int last = Math.Min(count, first + 9);
            for (int i = first; i <= last; i++)
                RenderLink(writer, i, i.ToString(), i != current);
            RenderLink(writer, current + 1, "下一页", current < count);
            RenderLink(writer, count, "尾页", current != count);
        }

        private void RenderLink(HtmlTextWriter writer, int index, string text, bool enabled)
        {
            if (!enabled)
            {
                writer.Write("<span>" + HttpUtility.HtmlEncode(text) + "</span> ");
                return;
            }
            writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(GetHref(index)) + "\">" + HttpUtility.HtmlEncode(text) + "</a> ");
        }

        private string GetHref(int index)
        {
            if (!UrlPaging)
                return Page.ClientScript.GetPostBackClientHyperlink(this, index.ToString(), true);
            StringBuilder query = new StringBuilder();
            System.Collections.Specialized.NameValueCollection qs = Page.Request.QueryString;
            foreach (string key in qs.AllKeys)
            {
                if (key == null || string.Equals(key, UrlPageIndexName, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (string value in qs.GetValues(key))
                    query.Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(value)).Append('&');
            }
            query.Append(HttpUtility.UrlEncode(UrlPageIndexName)).Append('=').Append(index);
            return Page.Request.Path + "?" + query.ToString();
        }
    }
}
