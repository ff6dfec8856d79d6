namespace SystemWeb
{
    public partial class zifei
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::HeadUserControl HeadUserControl1;
        protected global::FootUserControl FootUserControl1;
    }
}
