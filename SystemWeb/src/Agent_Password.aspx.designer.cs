public partial class Agent_Password {
    
    /// <summary>
    /// txtUser 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtUser;
    
    /// <summary>
    /// txtPass 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtPass;
    
    /// <summary>
    /// txtConfirmPass 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtConfirmPass;
}
