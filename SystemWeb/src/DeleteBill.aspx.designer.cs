public partial class admin_admin_DeleteBill
{
    protected System.Web.UI.HtmlControls.HtmlInputText txtDate;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlType;
}
