using System.Web.UI.HtmlControls;

public partial class Pay_ips_Send
{
    protected HtmlForm form1;
}
