public partial class admin_admin_bfyb
{
    protected System.Web.UI.WebControls.TextBox txtID;
    protected System.Web.UI.WebControls.TextBox txtGameUser;
    protected System.Web.UI.WebControls.TextBox txtMoney;
}
