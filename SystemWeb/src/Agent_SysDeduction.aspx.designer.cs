public partial class Agent_SysDeduction {
    
    /// <summary>
    /// txtCard 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtCard;
    
    /// <summary>
    /// txtMobile 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
}
