public partial class admin_admin_YbState
{
    protected System.Web.UI.HtmlControls.HtmlInputText txtDateBegin;
    protected System.Web.UI.HtmlControls.HtmlInputText txtDateEnd;
    protected System.Web.UI.WebControls.TextBox txtUserName;
    protected System.Web.UI.WebControls.TextBox txtGameUser;
    protected System.Web.UI.WebControls.TextBox txtOrderNo;
    protected System.Web.UI.WebControls.TextBox txtSendCode;
    protected System.Web.UI.WebControls.DropDownList dropPayType;
    protected System.Web.UI.WebControls.DropDownList dropState;
    protected System.Web.UI.WebControls.Repeater repList;
    protected Wuqi.Webdiyer.AspNetPager ListPage;
}
