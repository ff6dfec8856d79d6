/*
 * Loads one template for the logged-in user. CheckUser runs on every request and takes the user id
 * from the session, ending with a timeout alert when it is absent. On first load, a nonzero
 * numeric id parameter loads that template into the public model field. If the template belongs to
 * a different user, the response ends with nothing written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemBLL.Template;
using SystemModel.Template;

public partial class UserApp_modifyServerConfigInfoPage : System.Web.UI.Page
{
    protected int userID = 0;
    public TemplateModel model=null;
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();

        if (!IsPostBack)
        {
            int id=0;
            // An id of 0 or a non-numeric id leaves model null.
            if (int.TryParse(Request["id"], out id) && id != 0)
            {
                model = TemplateBLL.Temp_GetModel(id);
                if (model.UserId != userID) Response.End();
            }
        }
    }

    private void CheckUser()
    {
        try
        {
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            Response.End();
        }
    }
}
