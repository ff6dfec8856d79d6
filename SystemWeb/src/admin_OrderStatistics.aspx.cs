/*
 * Draws a line chart of one day's order totals for administrators, using the FusionCharts helper.
 * On the first request the date box is set to today and BindData runs. btn_Search_Click runs
 * BindData again only when CheckDate accepts the entered date. BindData sends a filter for that
 * day to OrderBLL.GetOrderstSatistics and turns each returned row into a category label plus one
 * point in each of four series. It then renders the assembled chart XML into Literal1.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Globalization;
using InfoSoftGlobal;
using SystemBLL.Order;

public partial class admin_admin_OrderStatistics : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            // ToShortDateString uses the server's current culture, and BindData parses the text
            // back with TryParse in that same culture.
            txtStartDate.Value = DateTime.Now.ToShortDateString();
            BindData();
        }
    }
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        string msg=CheckDate();
        if (!string.IsNullOrEmpty(msg))
        {
            // msg is one of CheckDate's two fixed messages and is placed straight into the alert
            // script.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Cal", "alert('" + msg + "')", true);
        }
        else
            BindData();

    }

    /// <summary>
    /// 检查日期
    /// </summary>
    /// <returns>空为合法</returns>
    private string CheckDate()
    {
        DateTime outdate = new DateTime();
        if (string.IsNullOrEmpty(txtStartDate.Value))
        {
            return "请输入时间!";
        }
        else if (!DateTime.TryParse(txtStartDate.Value, out outdate))
        {
            return "请正确输入时间!";
        }

        // An empty string tells btn_Search_Click that the date is valid.
        return "";

    } 

    private void BindData()
    {
        string dateText=DateTime.Now.ToShortDateString();
        StringBuilder swhere = new StringBuilder();
        DateTime startDate;
        // If the box is empty or cannot be parsed, the filter stays empty and the statistics call
        // receives an empty condition, while the caption shows today's date.
        if (!string.IsNullOrEmpty(txtStartDate.Value) && DateTime.TryParse(txtStartDate.Value, out startDate))
        {
            // The date is written as eight invariant digits, year then month then day. DateDiff in
            // days equal to 0 keeps rows created on that calendar day, and only rows whose status
            // is not 0.
            swhere.AppendFormat(" status <>0 AND  DateDiff(dd,createdate,'{0}')=0 ", startDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            dateText = txtStartDate.Value;
        }
        DataSet dsEntity = OrderBLL.GetOrderstSatistics(swhere.ToString());

        // The builder is reused for the chart XML once the filter has been sent.
        swhere = new StringBuilder();
        swhere.AppendFormat("<chart caption='按天统计' subCaption='{0}' xAxisName='时间'  yAxisName='RMB' divLineDecimalPrecision='时间' showValues='0' numberPrefix='￥' formatNumber='0' showBorder='0' formatNumberScale='0' baseFontSize='12' bgColor='FFFFFF'>", dateText);
    

        StringBuilder strCate = new StringBuilder();
        strCate.Append("<categories>");
        StringBuilder strOrder = new StringBuilder();
        strOrder.Append("<dataset seriesName='订单金额'>");
        StringBuilder strUser = new StringBuilder();
        strUser.Append("<dataset seriesName='商户金额'>");
        StringBuilder strAgent = new StringBuilder();
        strAgent.Append("<dataset seriesName='代理金额'>");
        StringBuilder strPlt = new StringBuilder();
        strPlt.Append("<dataset seriesName='平台利润'>");

        // Each row appends one category and one set to every series in the same order, so the i-th
        // point of each dataset lines up with the i-th label. For example, a row whose 时间 is 14
        // gives the label 14点.
        foreach (DataRow drEntity in dsEntity.Tables[0].Rows)
        {
            strCate.AppendFormat("<category label='{0}点' />",drEntity["时间"]);
            strOrder.AppendFormat("<set value='{0}' />", drEntity["订单金额"]);
            strUser.AppendFormat("<set value='{0}' />", drEntity["商户金额"]);
            strAgent.AppendFormat("<set value='{0}' />", drEntity["代理金额"]);
            strPlt.AppendFormat("<set value='{0}' />", drEntity["平台利润"]);
        }
        strCate.Append("</categories>");
        strOrder.Append("</dataset>");
        strUser.Append("</dataset>");
        strAgent.Append("</dataset>");
        strPlt.Append("</dataset>");

        // Each part was closed above, so it is complete before being joined inside the chart
        // element.
        swhere.AppendFormat("{0}{1}{2}{3}{4}</chart>",strCate,strOrder,strUser,strAgent,strPlt);
     
        // RenderChart gets the MSLine.swf path, an empty data URL, the XML string, the chart id
        // myFirst, a size of 900 by 300, debug off and JavaScript registration on.
        Literal1.Text = FusionCharts.RenderChart("../FusionCharts/MSLine.swf", "", swhere.ToString(), "myFirst", "900", "300", false, true);
    }
}
