public partial class UserApp_channels {
    
    /// <summary>
    /// Repeater1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
}
