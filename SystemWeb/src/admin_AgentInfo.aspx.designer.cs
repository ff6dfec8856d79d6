public partial class admin_admin_AgentInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm myform;
    protected System.Web.UI.WebControls.TextBox txtUserName;
    protected System.Web.UI.WebControls.TextBox txtPass;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.TextBox txtIDCard;
    protected System.Web.UI.WebControls.TextBox txtQQ;
    protected System.Web.UI.WebControls.TextBox txtEmail;
    protected System.Web.UI.WebControls.TextBox txtTel;
    protected System.Web.UI.WebControls.TextBox txtPostCode;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.TextBox txtBankUser;
    protected System.Web.UI.WebControls.DropDownList dropBankType;
    protected System.Web.UI.WebControls.TextBox txtBankCard;
    protected System.Web.UI.WebControls.TextBox txtBankAddress;
    protected System.Web.UI.WebControls.Button btn_Submit;
}
