/*
 * Shows and edits the customer ID and key stored for each payment channel. On the first request,
 * InitData fetches one DataSet from InterfaceBLL.GetList and copies fixed rows of its "ds" table
 * into paired text boxes, keeping each row's id in a hidden field. Each button handler reads its
 * own pair of boxes plus that hidden id, builds an InterfaceModel and passes it to
 * InterfaceBLL.UpdateData. A result above zero shows the success message and anything else the
 * failure message, both returning to Admin_SetInterface.aspx. The row index used in InitData, and
 * the hidden field a handler reads, are what tie a form section to a database row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemModel.Sys;
using SystemBLL.Sys;

public partial class admin_admin_SetInterface : BasePage
{
    #region 页面装载
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();//检查管理员权限
        // InitData runs only on the first request. Page_Load runs before button click events, so
        // reloading here on a postback would replace the administrator's typed values with the
        // stored ones before the click handler reads them.
        if (!IsPostBack)
        {
            InitData();
        }
    }
    #endregion

    #region 初始化数据
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        //绑定列表数据
        InterfaceModel mModel = new InterfaceModel();
        // Rows below are picked by position, so the result needs a table named "ds" with at least
        // 16 rows in the same order on every load. Fewer rows throw IndexOutOfRangeException, and
        // a different order would bind a section to another channel's row.
        DataSet mDs = InterfaceBLL.GetList(mModel);

        // Row 0 fills the Wuyi section. ToString on a DBNull column value gives an empty string,
        // so a null key shows as a blank box.
        this.txtWuyiUser.Text = mDs.Tables["ds"].Rows[0]["customerID"].ToString();
        this.txtWuyiKey.Text = mDs.Tables["ds"].Rows[0]["sKey"].ToString();
        this.hidWuyi.Value = mDs.Tables["ds"].Rows[0]["id"].ToString();

        // Row 1 feeds the Ralvatec box, key and hidden id. The hidden id is what btnSetRalvatec_Click
        // later writes back to, so this row and that handler must stay paired.
        this.txtRalvatecUser.Text = mDs.Tables["ds"].Rows[1]["customerID"].ToString();
        this.txtRalvatecKey.Text = mDs.Tables["ds"].Rows[1]["sKey"].ToString();
        this.hidRalvatec.Value = mDs.Tables["ds"].Rows[1]["id"].ToString();

        // Row 2 fills the Ywyqs section, which btnSetYwyqs_Click writes back.
        this.txtYwyqsUser.Text = mDs.Tables["ds"].Rows[2]["customerID"].ToString();
        this.txtYwyqsKey.Text = mDs.Tables["ds"].Rows[2]["sKey"].ToString();
        this.hidYwyqs.Value = mDs.Tables["ds"].Rows[2]["id"].ToString();

        // Indexes jump from 2 to 4 here and from 6 to 9 below, so rows 3, 7 and 8 are neither
        // shown nor updated by this page. Row 4 fills the Kl section.
        this.txtKlUser.Text = mDs.Tables["ds"].Rows[4]["customerID"].ToString();
        this.txtKlKey.Text = mDs.Tables["ds"].Rows[4]["sKey"].ToString();
        this.HidKl.Value = mDs.Tables["ds"].Rows[4]["id"].ToString();

        // Row 5 is the only row whose userName column is read. It goes into txtAlipayEmail, and
        // btnSetAlipay_Click is the only handler that sends userName back.
        this.txtAlipayEmail.Text = mDs.Tables["ds"].Rows[5]["userName"].ToString();
        this.txtAlipayUser.Text = mDs.Tables["ds"].Rows[5]["customerID"].ToString();
        this.txtAlipayKey.Text = mDs.Tables["ds"].Rows[5]["sKey"].ToString();
        this.hidAlipay.Value = mDs.Tables["ds"].Rows[5]["id"].ToString();

        // Row 6 fills the Bank section.
        this.txtBankUser.Text = mDs.Tables["ds"].Rows[6]["customerID"].ToString();
        this.txtBankKey.Text = mDs.Tables["ds"].Rows[6]["sKey"].ToString();
        this.hidBank.Value = mDs.Tables["ds"].Rows[6]["id"].ToString();

        // Rows 9 and 10 fill the XjPay and XjPayCard sections respectively.
        this.txtXjPayUser.Text = mDs.Tables["ds"].Rows[9]["customerID"].ToString();
        this.txtXjPayKey.Text = mDs.Tables["ds"].Rows[9]["sKey"].ToString();
        this.hidXjPay.Value = mDs.Tables["ds"].Rows[9]["id"].ToString();

        this.txtXjPayCardUser.Text = mDs.Tables["ds"].Rows[10]["customerID"].ToString();
        this.txtXjPayCardKey.Text = mDs.Tables["ds"].Rows[10]["sKey"].ToString();
        this.hidXjPayCard.Value = mDs.Tables["ds"].Rows[10]["id"].ToString();

        // Rows 11 to 14 map in order to the Yk, Ips, Kb and Ql sections.
        this.txtYkUser.Text = mDs.Tables["ds"].Rows[11]["customerID"].ToString();
        this.txtYkKey.Text = mDs.Tables["ds"].Rows[11]["sKey"].ToString();
        this.HidYk.Value = mDs.Tables["ds"].Rows[11]["id"].ToString();

        this.txtIpsUser.Text = mDs.Tables["ds"].Rows[12]["customerID"].ToString();
        this.txtIpsKey.Text = mDs.Tables["ds"].Rows[12]["sKey"].ToString();
        this.HidIps.Value = mDs.Tables["ds"].Rows[12]["id"].ToString();

        this.txtKbUser.Text = mDs.Tables["ds"].Rows[13]["customerID"].ToString();
        this.txtKbKey.Text = mDs.Tables["ds"].Rows[13]["sKey"].ToString();
        this.HidKb.Value = mDs.Tables["ds"].Rows[13]["id"].ToString();

        this.txtQlUser.Text = mDs.Tables["ds"].Rows[14]["customerID"].ToString();
        this.txtQlKey.Text = mDs.Tables["ds"].Rows[14]["sKey"].ToString();
        this.HidQl.Value = mDs.Tables["ds"].Rows[14]["id"].ToString();

        // Row 15 is the highest index read, which is why at least 16 rows are needed.
        this.txtTenpayUser.Text = mDs.Tables["ds"].Rows[15]["customerID"].ToString();
        this.txtTenpayKey.Text = mDs.Tables["ds"].Rows[15]["sKey"].ToString();
        this.hidTenpay.Value = mDs.Tables["ds"].Rows[15]["id"].ToString();

    }
    #endregion

    #region 设置银行
    /// <summary>
    /// 设置银行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetBank_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Trim removes leading and trailing whitespace, so a key pasted with a trailing space or
        // newline is stored without it. This handler does not set userName.
        mModel.customerID = this.txtBankUser.Text.Trim();
        mModel.sKey = this.txtBankKey.Text.Trim();
        // The id comes back from the posted hidden field filled from row 6. int.Parse throws
        // FormatException if that value is empty or not numeric, and UpdateData is then never
        // called.
        mModel.id = int.Parse(this.hidBank.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        // Only a positive return counts as success. Zero or a negative value takes the failure
        // branch with the same target page and the same 2500 argument.
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置支付宝
    /// <summary>
    /// 设置支付宝
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetAlipay_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // This is the only handler that sends userName, read from the email box that InitData
        // filled from row 5's userName column.
        mModel.userName = this.txtAlipayEmail.Text.Trim();
        mModel.customerID = this.txtAlipayUser.Text.Trim();
        mModel.sKey = this.txtAlipayKey.Text.Trim();
        // The hidden id was taken from row 5, so this update targets the row whose values were
        // shown in the Alipay boxes.
        mModel.id = int.Parse(this.hidAlipay.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置财付通
    /// <summary>
    /// 设置财付通
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetTenpay_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Reads the Tenpay boxes, which were filled from row 15.
        mModel.customerID = this.txtTenpayUser.Text.Trim();
        mModel.sKey = this.txtTenpayKey.Text.Trim();
        // This is row 15's id from hidTenpay. As in the other handlers, an empty or non-numeric
        // value makes int.Parse throw before any update.
        mModel.id = int.Parse(this.hidTenpay.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置易宝支付
    /// <summary>
    /// 设置易宝支付
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetRalvatec_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Reads the Ralvatec boxes, which were filled from row 1.
        mModel.customerID = this.txtRalvatecUser.Text.Trim();
        mModel.sKey = this.txtRalvatecKey.Text.Trim();
        mModel.id = int.Parse(this.hidRalvatec.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置融宝
    /// <summary>
    /// 设置融宝
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetYwyqs_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Reads the Ywyqs boxes, which were filled from row 2.
        mModel.customerID = this.txtYwyqsUser.Text.Trim();
        mModel.sKey = this.txtYwyqsKey.Text.Trim();
        // This is row 2's id, kept in hidYwyqs by InitData.
        mModel.id = int.Parse(this.hidYwyqs.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置支付中心
    /// <summary>
    /// 设置支付中心
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetWuyi_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Reads the Wuyi boxes, which were filled from row 0.
        mModel.customerID = this.txtWuyiUser.Text.Trim();
        mModel.sKey = this.txtWuyiKey.Text.Trim();
        // hidWuyi holds the id of row 0, assigned in InitData. That is the row this button
        // updates.
        mModel.id = int.Parse(this.hidWuyi.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置新竞支付
    /// <summary>
    /// 设置新竞支付
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetXjpay_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Reads the XjPay boxes, which were filled from row 9.
        mModel.customerID = this.txtXjPayUser.Text.Trim();
        mModel.sKey = this.txtXjPayKey.Text.Trim();
        // This is row 9's id from hidXjPay.
        mModel.id = int.Parse(this.hidXjPay.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置游卡通道
    /// <summary>
    /// 游卡通道
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetXjpayCard_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        // Reads the XjPayCard boxes and writes them back through hidXjPayCard, which holds row
        // 10's id.
        mModel.customerID = this.txtXjPayCardUser.Text.Trim();
        mModel.sKey = this.txtXjPayCardKey.Text.Trim();
        mModel.id = int.Parse(this.hidXjPayCard.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion


    #region 设置游卡
    /// <summary>
    /// Writes the Yk boxes back to row 11 through the id in HidYk, using the same build, update and
    /// message steps as the other handlers.
    /// </summary>
    protected void btnSetYk_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        mModel.customerID = this.txtYkUser.Text.Trim();
        mModel.sKey = this.txtYkKey.Text.Trim();
        mModel.id = int.Parse(this.HidYk.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置Ips
    /// <summary>
    /// Writes the Ips boxes back to row 12 through the id in HidIps.
    /// </summary>
    protected void btnSetIps_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        mModel.customerID = this.txtIpsUser.Text.Trim();
        mModel.sKey = this.txtIpsKey.Text.Trim();
        mModel.id = int.Parse(this.HidIps.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion


    #region 设置快宝支付
    /// <summary>
    /// Writes the Kb boxes back to row 13 through the id in HidKb.
    /// </summary>
    protected void btnSetKb_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        mModel.customerID = this.txtKbUser.Text.Trim();
        mModel.sKey = this.txtKbKey.Text.Trim();
        mModel.id = int.Parse(this.HidKb.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

    #region 设置快乐支付
    /// <summary>
    /// Writes the Kl boxes back to row 4 through the id in HidKl, which InitData filled before the
    /// Alipay and Bank sections.
    /// </summary>
    protected void btnSetKl_Click(object sender, EventArgs e)
    {
        InterfaceModel mModel = new InterfaceModel();
        mModel.customerID = this.txtKlUser.Text.Trim();
        mModel.sKey = this.txtKlKey.Text.Trim();
        mModel.id = int.Parse(this.HidKl.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion


    #region 设置前联支付
    /// <summary>
    /// Writes the Ql boxes back to row 14 through the id in HidQl. Like every handler here, it
    /// sends only customerID, sKey and id.
    /// </summary>
    protected void btnSetQl_Click(object sender, EventArgs e)   
    {
        InterfaceModel mModel = new InterfaceModel();
        mModel.customerID = this.txtQlUser.Text.Trim();
        mModel.sKey = this.txtQlKey.Text.Trim();
        // An empty or non-numeric HidQl value throws here, before UpdateData.
        mModel.id = int.Parse(this.HidQl.Value);
        int iResult = InterfaceBLL.UpdateData(mModel);
        if (iResult > 0)
        {
            ShowMessage("Admin_SetInterface.aspx", "设置成功", 2500);
        }
        else
        {
            ShowMessage("Admin_SetInterface.aspx", "设置失败", 2500);
        }
    }
    #endregion

}
