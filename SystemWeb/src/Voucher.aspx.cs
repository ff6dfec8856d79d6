/*
 * Lets a player pick a payment method for one game and hands the order on to a payment page. The
 * game id is read from the query once and kept in ViewState so postbacks still have it; the first
 * load binds the pay-method grid and reads the game's name, currency and yuanbao values. Each grid
 * row gets a radio button carrying that row's id, and the submit handler reads the checked one
 * from the posted form, validates the account fields, stores a PayModel in session and redirects
 * by pay type.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Pay_Voucher : System.Web.UI.Page
{
    protected string title = "";
    protected string gameName = "";
    protected string yuanbao = "";
    protected string siteName = "";
    protected string siteUrl = "";
    protected string Currency = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // A missing gameID makes Trim throw, and any failure in InitData lands in the same
                // catch; the site name and URL are still loaded afterwards.
                ViewState["gameID"] = Request.QueryString["gameID"].Trim();
                InitData();
                
            }
            catch
            {
                Response.Write("<script>alert('参数错误！');location.href = '../Default.aspx';</script>");
            }
            GetSiteName();
            GetSiteUrl();
        }
    }
    private void GetSiteName()
    {
        siteName = SystemBLL.Sys.SysBLL.getSiteName();
    }
    private void GetSiteUrl()
    {
        siteUrl = SystemBLL.Sys.SysBLL.getSiteURL();
    }
    private void InitData()
    {
        SystemModel.Game.GameInfoModel gameModel = new SystemModel.Game.GameInfoModel();
        gameModel.id = Convert.ToInt32(ViewState["gameID"].ToString());
        Pays.DataSource = SystemBLL.Game.PayListDLL.GetPayListPayGame(gameModel);
        Pays.DataBind();

        DataSet ds = SystemBLL.Game.GameInfoDLL.GetGames(gameModel);
        // Only the first row of the table named ds is used; if there is no row, this throws and is
        // caught by the caller's parameter-error branch.
        gameName = ds.Tables["ds"].Rows[0]["gameName"].ToString();
        yuanbao = ds.Tables["ds"].Rows[0]["yuanbao"].ToString();
        Currency = ds.Tables["ds"].Rows[0]["Currency"].ToString();
    }
    protected void Pays_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cell 1 carries the pay-method id; rows whose text is the literal id, or the
            // non-breaking space an empty cell renders, get no radio.
            if (e.Row.Cells[1].Text != "id" && e.Row.Cells[1].Text != "&nbsp;" && e.Row.Cells[1].Text != null)
            {
                Label lab = (Label)e.Row.Cells[0].FindControl("LabRadio");
                lab.Text = "<input name='myradiogroup' type='radio' value=" + e.Row.Cells[1].Text + " />";
            }
            // The id column is hidden after its text has been copied into the radio value.
            e.Row.Cells[1].Visible = false;
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtUserID.Text.Trim() == "")
        {
            // Each validation failure alerts and reloads this page with the same gameID rather
            // than re-rendering the postback.
            Response.Write("<script>alert('游戏帐号不能为空！');location.href = 'Voucher.aspx?gameID=" + ViewState["gameID"].ToString() + "';</script>");
        }
        else if (txtConfirm.Text.Trim() == "")
        {
            Response.Write("<script>alert('确认游戏帐号不能为空！');location.href = 'Voucher.aspx?gameID=" + ViewState["gameID"].ToString() + "';</script>");
        }
        else
        {
            // Word characters only, so an account like player_01 passes while one containing a
            // space or hyphen fails.
            string userNameReg = "^\\w+$";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(userNameReg);
            if (!reg.IsMatch(txtUserID.Text.Trim()))
            {
                Response.Write("<script>alert('游戏帐号不正确！');location.href = 'Voucher.aspx?gameID=" + ViewState["gameID"].ToString() + "';</script>");
            }
            else if (txtUserID.Text.Trim() != "" && txtUserID.Text.Trim() != txtConfirm.Text.Trim())
            {
                Response.Write("<script>alert('游戏帐号和确认游戏帐号不相同！');location.href = 'Voucher.aspx?gameID=" + ViewState["gameID"].ToString() + "';</script>");
            }
            else if (Request.Form["myradiogroup"] == "" || Request.Form["myradiogroup"] == null)
            {
                Response.Write("<script>alert('请选择充值方式！');location.href = 'Voucher.aspx?gameID=" + ViewState["gameID"].ToString() + "';</script>");
            }
            else
            {
                SystemModel.Sys.PayModel payModel = new SystemModel.Sys.PayModel();
                payModel.gameID = Convert.ToInt32(ViewState["gameID"].ToString());
                payModel.gameUserName = txtUserID.Text.Trim().Replace(" ", "");
                payModel.payType = Convert.ToInt32(Request.Form["myradiogroup"]);
                payModel.qq = txtQQ.Text.Trim();
                // The order is put in session before the redirect so the next page in this session
                // can pick it up.
                Session["PayInfo"] = payModel;//存储玩家充值订单信息
                // Pay types 8, 16 and 17 go to BankCz.aspx; 6, 7 and 23 go to MobileInter.aspx
                // with gameID and the account in the query; any other type goes to Cz.aspx.
                // Choosing 16, for example, lands on BankCz.aspx.
                if (Convert.ToInt32(Request.Form["myradiogroup"]) == 8 ||
                    Convert.ToInt32(Request.Form["myradiogroup"]) == 16 ||
                    Convert.ToInt32(Request.Form["myradiogroup"]) == 17)
                {
                    Response.Redirect("BankCz.aspx");
                }
                else if (Convert.ToInt32(Request.Form["myradiogroup"]) == 6 ||
                         Convert.ToInt32(Request.Form["myradiogroup"]) == 7 ||
                         Convert.ToInt32(Request.Form["myradiogroup"]) == 23)//移动,联通
                {
                    Response.Redirect("MobileInter.aspx?gameID=" + ViewState["gameID"].ToString() + "&user=" + txtUserID.Text.Trim());
                }
                else
                {
                    Response.Redirect("Cz.aspx");
                }
            }
        }
    }
}
