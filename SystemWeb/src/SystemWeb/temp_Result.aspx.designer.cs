namespace SystemWeb
{
    public partial class temp_Result
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
