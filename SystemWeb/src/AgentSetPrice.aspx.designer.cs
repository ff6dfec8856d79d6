public partial class admin_admin_AgentSetPrice
{
    protected System.Web.UI.WebControls.Repeater repList;
}
