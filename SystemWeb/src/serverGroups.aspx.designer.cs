public partial class UserApp_serverGroups {
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// MGrid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MGrid;
}
