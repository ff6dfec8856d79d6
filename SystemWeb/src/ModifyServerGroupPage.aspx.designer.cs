public partial class UserApp_ModifyServerGroupPage {
    
    /// <summary>
    /// groupname 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox groupname;
    
    /// <summary>
    /// qq 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox qq;
    
    /// <summary>
    /// telphone 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox telphone;
    
    /// <summary>
    /// displaytype 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList displaytype;
    
    /// <summary>
    /// displaytel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList displaytel;
    
    /// <summary>
    /// HidGid 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField HidGid;
}
