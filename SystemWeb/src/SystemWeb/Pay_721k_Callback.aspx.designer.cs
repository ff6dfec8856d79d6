namespace SystemWeb
{
    public partial class Pay_721k_Callback
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
