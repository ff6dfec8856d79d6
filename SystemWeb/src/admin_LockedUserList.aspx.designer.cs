public partial class admin_admin_LockedUserList
{
    protected System.Web.UI.HtmlControls.HtmlForm myform;
    protected System.Web.UI.WebControls.Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
}
