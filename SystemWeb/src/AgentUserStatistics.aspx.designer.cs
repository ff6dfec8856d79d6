public partial class admin_admin_AgentUserStatistics
{
    protected System.Web.UI.WebControls.Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
}
