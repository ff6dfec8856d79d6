// Stand-in for InfoSoftGlobal.FusionCharts, the chart vendor's ASP.NET helper: RenderChart returns
// the HTML (object/embed tag) that loads the chart movie with the chart data XML or data URL.
// The chart renderer itself (the .swf files) is not part of this stand-in.
using System.Text;
using System.Web;

namespace InfoSoftGlobal
{
    public class FusionCharts
    {
        /// <summary>
        /// 生成图表的 HTML。strXML 不为空时以 dataXML 传入数据，否则以 dataURL 传入 strURL。
        /// </summary>
        public static string RenderChart(string chartSWF, string strURL, string strXML, string chartId, string chartWidth, string chartHeight, bool debugMode, bool registerWithJS)
        {
            StringBuilder vars = new StringBuilder();
            vars.Append("&chartWidth=").Append(chartWidth);
            vars.Append("&chartHeight=").Append(chartHeight);
            vars.Append("&debugMode=").Append(debugMode ? "1" : "0");
            vars.Append("&registerWithJS=").Append(registerWithJS ? "1" : "0");
            vars.Append("&DOMId=").Append(chartId);
            if (!string.IsNullOrEmpty(strXML))
                vars.Append("&dataXML=").Append(strXML);
            else
                vars.Append("&dataURL=").Append(HttpUtility.UrlEncode(strURL ?? ""));
            string flashVars = HttpUtility.HtmlAttributeEncode(vars.ToString());
            string movie = HttpUtility.HtmlAttributeEncode(chartSWF);
            string id = HttpUtility.HtmlAttributeEncode(chartId);
            string w = HttpUtility.HtmlAttributeEncode(chartWidth);
            string h = HttpUtility.HtmlAttributeEncode(chartHeight);

            StringBuilder html = new StringBuilder();
            html.Append("<!-- Chart ").Append(id).Append(" -->\n");
            html.Append("<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" width=\"").Append(w)
                .Append("\" height=\"").Append(h).Append("\" id=\"").Append(id).Append("\">\n");
            html.Append("<param name=\"allowScriptAccess\" value=\"always\" />\n");
            html.Append("<param name=\"movie\" value=\"").Append(movie).Append("\" />\n");
            html.Append("<param name=\"FlashVars\" value=\"").Append(flashVars).Append("\" />\n");
            html.Append("<param name=\"quality\" value=\"high\" />\n");
            html.Append("<embed src=\"").Append(movie).Append("\" FlashVars=\"").Append(flashVars)
                .Append("\" quality=\"high\" width=\"").Append(w).Append("\" height=\"").Append(h)
                .Append("\" name=\"").Append(id).Append("\" allowScriptAccess=\"always\" type=\"application/x-shockwave-flash\" />\n");
            html.Append("</object>\n");
            return html.ToString();
        }
    }
}
