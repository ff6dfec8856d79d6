public partial class zfbz
{
    protected System.Web.UI.WebControls.GridView MGrid;
}
