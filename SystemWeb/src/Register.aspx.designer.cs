using System.Web.UI.HtmlControls;

public partial class Register
{
    protected HtmlForm form1;
    protected HtmlInputText txtUserName;
    protected HtmlInputPassword txtPass;
    protected HtmlInputPassword txtConfirmPass;
    protected HtmlInputText txtEmail;
    protected HtmlInputText txtQQ;
    protected HtmlInputText txtTel;
    protected HtmlSelect dropBankType;
    protected HtmlInputText txtBankUser;
    protected HtmlInputText txtBankCard;
    protected HtmlInputText txtBankAddress;
    protected HtmlInputText txtCheck;
    protected HtmlInputSubmit Submit;
}
