public partial class UserApp_settlingList {
    
    /// <summary>
    /// startdate 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox startdate;
    
    /// <summary>
    /// enddate 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox enddate;
    
    /// <summary>
    /// type 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList type;
    
    /// <summary>
    /// ListPage 控件。
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager ListPage;
    
    /// <summary>
    /// Repeater1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
}
