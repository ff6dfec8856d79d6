/*
 * Builds a FusionCharts multi-series column chart of daily amounts for a selected year and month.
 * The first load fills the year list, selects the current year and month, and binds. BindData
 * turns each row of GetTimeSatistics into one category label and one value in each of four series,
 * then renders the XML into Literal1.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using SystemBLL.Order;

public partial class admin_admin_TimeStatistics : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        
        if (!IsPostBack)
        {
            // Years must be added before SelectedValue is set, or the current year cannot be
            // selected.
            InitDDlYear();

            ddlYear.SelectedValue = DateTime.Now.Year.ToString ();
            // Month.ToString() has no leading zero (March gives "3"), so the month list values
            // must match that form.
            ddlMonth.SelectedValue = DateTime.Now.Month.ToString();

           BindData();
        }
    }

    /// <summary>
    /// 初始化年
    /// </summary>
    private void InitDDlYear()
    {
        // Item values are bare years, from 2009 through the current year; the text adds spaces and
        // a suffix.
        for (int i = 2009; i <= DateTime.Now.Year; i++)
        {
            ddlYear.Items.Add(new ListItem(" " + i.ToString() + "年 ", i.ToString()));
        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
        int year=int.Parse( ddlYear.SelectedValue);
        int month=int.Parse(ddlMonth.SelectedValue);

        StringBuilder strXML = new StringBuilder();
        // Rows must have the columns 天, 订单金额, 商户金额, 代理金额 and 平台利润.
        DataSet ds = OrderBLL.GetTimeSatistics(year, month);

        strXML = new StringBuilder();
        // Placeholder {1} is the year and {0} is the month, so the subcaption reads year first,
        // then month.
        strXML.AppendFormat("<chart caption='按月统计' subCaption='{1}年{0}月' xAxisName='天'  yAxisName='RMB' divLineDecimalPrecision='时间' showValues='0' numberPrefix='￥' formatNumber='0' showBorder='0' formatNumberScale='0' bgColor='FFFFFF' baseFontSize='11'>", month,year);
        //-----------------常规图-------------------
        StringBuilder strCategories = new StringBuilder();
        strCategories.Append("<categories>");
        
        StringBuilder strDataOrder = new StringBuilder();
        strDataOrder.Append("<dataset seriesName='订单金额' >");

        StringBuilder strData_PAY = new StringBuilder();
        strData_PAY.Append("<dataset seriesName='商户金额'>");
        
        StringBuilder strData_AGENT = new StringBuilder();
        strData_AGENT.Append("<dataset seriesName='代理金额'>");
               
        StringBuilder strData_SYS = new StringBuilder();
        strData_SYS.Append("<dataset seriesName='平台利润'>");        

        // Each row appends to all five builders together, so categories and the four series stay
        // aligned by position.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            strCategories.AppendFormat("<category label='{0}日' />", dr["天"]);
            strDataOrder.AppendFormat("<set value='{0}' />", dr["订单金额"]);
            strData_PAY.AppendFormat("<set value='{0}' />", dr["商户金额"]);
            strData_AGENT.AppendFormat("<set value='{0}' />", dr["代理金额"]);
            strData_SYS.AppendFormat("<set value='{0}' />", dr["平台利润"]);
        }
        strCategories.Append("</categories>");

        strDataOrder.Append("</dataset>");

        strData_PAY.Append("</dataset>");

        strData_AGENT.Append("</dataset>");

        strData_SYS.Append("</dataset>");

        // Categories must come before the datasets inside the chart element.
        strXML.AppendFormat("{0}{1}{2}{3}{4}</chart>", strCategories, strDataOrder, strData_PAY, strData_AGENT, strData_SYS);        
        // Renders from the XML string rather than a data URL, as a 1000 by 300 chart with id
        // "myFirst".
        Literal1.Text = InfoSoftGlobal.FusionCharts.RenderChart("../FusionCharts/MSColumn2D.swf ", "", strXML.ToString(), "myFirst", "1000", "300", false, true);
    }
    /// <summary>
    /// Rebinds using the current dropdown selections.
    /// </summary>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        this.BindData();
    }
}
