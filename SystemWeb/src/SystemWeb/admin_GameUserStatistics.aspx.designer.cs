namespace SystemWeb
{
    public partial class admin_admin_GameUserStatistics
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDateBegin;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDateEnd;
        protected global::System.Web.UI.WebControls.Button btn_Search;
        protected global::System.Web.UI.WebControls.Repeater repList;
    }
}
