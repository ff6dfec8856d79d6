namespace SystemWeb
{
    public partial class admin_admin_adminList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm myform;
        protected global::System.Web.UI.WebControls.Repeater repList;
        protected global::Wuqi.Webdiyer.AspNetPager ListPage;
    }
}
