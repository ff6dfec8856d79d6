public partial class UserApp_serverConfigInfoList {
    
    /// <summary>
    /// Repeater1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    
    /// <summary>
    /// Repeater2 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Repeater2;
}
