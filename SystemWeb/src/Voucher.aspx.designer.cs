public partial class Pay_Voucher
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView Pays;
    protected System.Web.UI.WebControls.TextBox txtUserID;
    protected System.Web.UI.WebControls.TextBox txtConfirm;
    protected System.Web.UI.WebControls.TextBox txtQQ;
    protected System.Web.UI.WebControls.Button btnSubmit;
}
