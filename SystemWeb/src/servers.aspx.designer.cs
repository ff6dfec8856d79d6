public partial class UserApp_servers {
    
    /// <summary>
    /// dpdGameType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList dpdGameType;
    
    /// <summary>
    /// dpdGameGroup 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList dpdGameGroup;
    
    /// <summary>
    /// dpdTemplet 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList dpdTemplet;
    
    /// <summary>
    /// ListPage 控件。
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager ListPage;
    
    /// <summary>
    /// repList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater repList;
}
