public partial class payment_template_4_center
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::System.Web.UI.WebControls.TextBox passport;
    protected global::System.Web.UI.WebControls.TextBox sureport;
    protected global::System.Web.UI.WebControls.TextBox qq;
    protected global::System.Web.UI.WebControls.RadioButtonList banktype;
    protected global::System.Web.UI.WebControls.TextBox czmoney;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    protected global::System.Web.UI.WebControls.TextBox tczmoney;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
    protected global::System.Web.UI.WebControls.DropDownList dpdcardnum;
    protected global::System.Web.UI.WebControls.TextBox cardnumber;
    protected global::System.Web.UI.WebControls.TextBox txtcardpass;
    protected global::System.Web.UI.HtmlControls.HtmlSelect mlist;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton3;
    protected global::System.Web.UI.WebControls.HiddenField paylisttype;
}
