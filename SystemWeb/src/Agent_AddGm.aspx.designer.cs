public partial class Agent_AddGm {
    
    /// <summary>
    /// txtUrl 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtUrl;
    
    /// <summary>
    /// txtUserName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    
    /// <summary>
    /// txtPass 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtPass;
    
    /// <summary>
    /// txtName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtName;
    
    /// <summary>
    /// txtIDCard 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtIDCard;
    
    /// <summary>
    /// txtQQ 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtQQ;
    
    /// <summary>
    /// txtEmail 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    
    /// <summary>
    /// txtTel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtTel;
    
    /// <summary>
    /// txtPostCode 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtPostCode;
    
    /// <summary>
    /// txtAddress 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    
    /// <summary>
    /// txtSiteName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtSiteName;
    
    /// <summary>
    /// txtSiteUrl 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtSiteUrl;
    
    /// <summary>
    /// txtBankUser 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtBankUser;
    
    /// <summary>
    /// txtBankCard 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtBankCard;
    
    /// <summary>
    /// txtBankAddress 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtBankAddress;
    
    /// <summary>
    /// dropSex 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList dropSex;
    
    /// <summary>
    /// dropBankType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList dropBankType;
}
