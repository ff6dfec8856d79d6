public partial class admin_admin_UserSetPrice
{
    protected System.Web.UI.WebControls.Repeater repList;
}
