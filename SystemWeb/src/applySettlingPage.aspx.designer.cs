public partial class UserApp_applySettlingPage {
    
    /// <summary>
    /// HiddenField1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    
    /// <summary>
    /// Button1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Button1;
}
