namespace SystemWeb
{
    public partial class admin_UserSetPrice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView MGrid;
        protected global::System.Web.UI.WebControls.Button btnSetPrice;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
