public partial class UserApp_sendMoneyPage {
    
    /// <summary>
    /// myserver 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList myserver;
    
    /// <summary>
    /// username 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox username;
    
    /// <summary>
    /// money 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox money;
    
    /// <summary>
    /// giftScale 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox giftScale;
}
