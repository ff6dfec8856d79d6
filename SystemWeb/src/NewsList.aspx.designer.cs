public partial class admin_admin_NewsList
{
    protected System.Web.UI.WebControls.Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
}
