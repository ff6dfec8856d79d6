public partial class admin_admin_InterfaceStatistics
{
    protected System.Web.UI.HtmlControls.HtmlInputText txtDateBegin;
    protected System.Web.UI.HtmlControls.HtmlInputText txtDateEnd;
    protected System.Web.UI.WebControls.Repeater repList;
}
