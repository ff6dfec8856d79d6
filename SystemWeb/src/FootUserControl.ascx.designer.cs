public partial class FootUserControl
{
    protected global::System.Web.UI.WebControls.Label labSupport;
}
