public partial class UserApp_ShareGame {
    
    /// <summary>
    /// hidGroupID 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hidGroupID;
    
    /// <summary>
    /// MGrid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MGrid;
}
