public partial class admin_admin_OrderStatistics
{
    protected System.Web.UI.HtmlControls.HtmlInputText txtStartDate;
    protected System.Web.UI.WebControls.Literal Literal1;
}
