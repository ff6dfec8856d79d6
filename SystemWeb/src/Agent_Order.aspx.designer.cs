public partial class Agent_Order {
    
    /// <summary>
    /// txtUserName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    
    /// <summary>
    /// txtDateBegin 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtDateBegin;
    
    /// <summary>
    /// txtDateEnd 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtDateEnd;
    
    /// <summary>
    /// MGrid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MGrid;
}
