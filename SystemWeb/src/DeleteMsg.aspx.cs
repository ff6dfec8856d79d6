/*
 * Admin endpoint with no postback handling. Each load reads an id from the query string and
 * deletes the matching complaint record. It shows success when any row was affected and failure
 * otherwise, then returns to the referring page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Sys;
using SystemBLL.Sys;
public partial class admin_admin_DeleteMsg : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();


        CompLaintsModel complaintsEntity = new CompLaintsModel();
        try
        {
            // A missing or non-numeric id throws here. The generic catch below then alerts and
            // sends the browser back to the referrer, or to admin_body.aspx when there is none.
            complaintsEntity.id = int.Parse(Request.QueryString["id"].Trim());
            int i = CompLaintsBLL.Delete(complaintsEntity);
            if (i > 0)
            {
                // If ShowMessage ends the response, the ThreadAbortException that Response.End
                // raises is caught separately below. That keeps it from being reported as a
                // parameter error.
                ShowMessage(Request.UrlReferrer.ToString(), "操作成功", 2500);
            }
            else
            {
                ShowMessage(Request.UrlReferrer.ToString(), "操作失败", 2500);
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch
        {
            Response.Write("<script>alert('参数错误！');location.href = '" + HttpUtility.JavaScriptStringEncode(Request.UrlReferrer == null ? "admin_body.aspx" : Request.UrlReferrer.ToString()) + "';</script>");
        }


    }
}
