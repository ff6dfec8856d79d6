public partial class UserApp_welcome {
    
    /// <summary>
    /// userkey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField userkey;
    
    /// <summary>
    /// Repeater1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    
    /// <summary>
    /// Repeater3 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Repeater3;
    
    /// <summary>
    /// MGrid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MGrid;
}
