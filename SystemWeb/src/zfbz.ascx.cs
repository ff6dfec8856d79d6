/*
 * A user control that, on its first load, binds MGrid to the ds table that
 * PayListDLL.GetPayTypeInfo returns for a new PayListModel with no fields set.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemModel.Game;

public partial class zfbz : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            InitData();
        }
    }
    private void InitData()
    {
        PayListModel model = new PayListModel();
        DataSet ds = SystemBLL.Game.PayListDLL.GetPayTypeInfo(model);
        this.MGrid.DataSource = ds.Tables["ds"];
        this.MGrid.DataBind();
    }
}
