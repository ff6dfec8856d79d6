public partial class admin_admin_AgentPayList
{
    protected System.Web.UI.WebControls.Repeater repList;
}
