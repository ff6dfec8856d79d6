public partial class HeadUserControl
{
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.TextBox txtPass;
    protected global::System.Web.UI.WebControls.TextBox txtCheckCode;
    protected global::System.Web.UI.WebControls.ImageButton BtnLogin;
}
