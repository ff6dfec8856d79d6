public partial class admin_admin_tixian_jiesuan
{
    protected System.Web.UI.WebControls.HiddenField HiddenField1;
    protected System.Web.UI.WebControls.HiddenField HiddenField2;
    protected System.Web.UI.WebControls.HiddenField HiddenField3;
}
