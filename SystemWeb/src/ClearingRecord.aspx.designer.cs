public partial class admin_admin_ClearingRecord
{
    protected System.Web.UI.WebControls.Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
}
