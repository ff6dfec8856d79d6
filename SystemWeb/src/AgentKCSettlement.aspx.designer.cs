public partial class admin_admin_AgentKCSettlement
{
    protected System.Web.UI.WebControls.TextBox txtUser;
    protected System.Web.UI.WebControls.Repeater repList;
}
