public partial class Pay_Cz
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Label labGameName;
    protected System.Web.UI.WebControls.Label labPayType;
    protected System.Web.UI.WebControls.Label labGameUserName;
    protected System.Web.UI.WebControls.Label labQQ;
    protected System.Web.UI.WebControls.Label labYuanbao;
    protected System.Web.UI.WebControls.Label labJiangli;
    protected System.Web.UI.WebControls.DropDownList dropMoney;
    protected System.Web.UI.WebControls.TextBox txtCardNo;
    protected System.Web.UI.WebControls.TextBox txtPass;
    protected System.Web.UI.WebControls.Button btnSubmit;
}
