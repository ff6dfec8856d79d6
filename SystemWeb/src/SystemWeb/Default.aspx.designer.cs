namespace SystemWeb
{
    public partial class messagebox_Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbSoftName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv;
        protected global::System.Web.UI.WebControls.TextBox tbName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv1;
        protected global::System.Web.UI.WebControls.TextBox tbQQ;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv2;
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        protected global::System.Web.UI.WebControls.TextBox tbtime;
        protected global::System.Web.UI.WebControls.DropDownList ddlHours;
        protected global::System.Web.UI.WebControls.DropDownList ddlMinutes;
        protected global::System.Web.UI.WebControls.TextBox tbDescription;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv3;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField2;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField3;
        protected global::System.Web.UI.WebControls.ImageButton btnSubmit;
    }
}
