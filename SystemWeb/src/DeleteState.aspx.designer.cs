public partial class admin_admin_DeleteState
{
    protected System.Web.UI.HtmlControls.HtmlInputText txtDate;
    protected System.Web.UI.WebControls.DropDownList dropState;
}
