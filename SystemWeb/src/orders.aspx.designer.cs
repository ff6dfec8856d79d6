public partial class UserApp_orders {
    
    /// <summary>
    /// startdate 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox startdate;
    
    /// <summary>
    /// enddate 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox enddate;
    
    /// <summary>
    /// orderid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox orderid;
    
    /// <summary>
    /// username 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox username;
    
    /// <summary>
    /// paynumber 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox paynumber;
    
    /// <summary>
    /// server 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList server;
    
    /// <summary>
    /// dropGroup 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList dropGroup;
    
    /// <summary>
    /// channel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList channel;
    
    /// <summary>
    /// status 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList status;
    
    /// <summary>
    /// MGrid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MGrid;
}
