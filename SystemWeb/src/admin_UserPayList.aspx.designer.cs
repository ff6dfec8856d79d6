public partial class admin_admin_UserPayList
{
    protected System.Web.UI.WebControls.Repeater repList;
}
