public partial class admin_admin_message_reply
{
    protected System.Web.UI.HtmlControls.HtmlTextArea replyData;
}
