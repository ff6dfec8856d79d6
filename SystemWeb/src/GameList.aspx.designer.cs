public partial class UserApp_GameList {
    
    /// <summary>
    /// MGrid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MGrid;
    
    /// <summary>
    /// btnEdit 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnEdit;
}
