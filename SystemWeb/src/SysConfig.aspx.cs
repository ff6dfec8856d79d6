/*
 * Admin page that shows and saves site-wide settings through SysBLL. The first GET copies each
 * stored value into its box. A submit parses every box and writes all of them back in one pass,
 * then shows a confirmation. Each setting's getter and setter are linked by the same numeric key.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SystemBLL.Sys;

public class admin_admin_SysConfig : BasePage
{
    protected HtmlForm myform;
    protected TextBox txtSiteName;
    protected TextBox txtSiteURL;
    protected TextBox txtLeastMoney;
    protected TextBox txtMobileDeduct;
    protected TextBox txtCardDeduct;
    protected TextBox txtDeductionMoney;
    protected TextBox kef1;
    protected TextBox kef2;
    protected TextBox kef3;
    protected TextBox tousu;
    protected TextBox caiwu;
    protected TextBox jishuqq;
    protected TextBox fenliu;
    protected TextBox txnum;
    protected RadioButtonList RIsReg;
    protected RadioButtonList rIsChecked;
    protected Button dosubmit;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
        if (!IsPostBack)
        {
            txtSiteName.Text = SysBLL.getSiteName();
            txtSiteURL.Text = SysBLL.getSiteURL();
            txtLeastMoney.Text = SysBLL.getLeastMoney().ToString();
            txtCardDeduct.Text = SysBLL.getCardDeduct().ToString();
            txtMobileDeduct.Text = SysBLL.getMobileDeduct().ToString();
            txtDeductionMoney.Text = SysBLL.getDeductionMoney().ToString();
            // The numeric key selects the stored entry: kef1, kef2, kef3, tousu, caiwu, jishuqq,
            // fenliu and txnum use 13, 14, 15, 16, 17, 18, 11 and 19. btn_Submit_Click uses the
            // same keys, so changing one side alone would cross the fields.
            kef1.Text = SysBLL.getSiteFenliuUrllist(13);
            kef2.Text = SysBLL.getSiteFenliuUrllist(14);
            kef3.Text = SysBLL.getSiteFenliuUrllist(15);
            tousu.Text = SysBLL.getSiteFenliuUrllist(16);
            caiwu.Text = SysBLL.getSiteFenliuUrllist(17);
            jishuqq.Text = SysBLL.getSiteFenliuUrllist(18);
            fenliu.Text = SysBLL.getSiteFenliuUrllist(11);
            txnum.Text = SysBLL.getSiteFenliuUrllist(19);
            // The booleans are shown as the radio values "1" and "0", and the setters read them
            // back as integers.
            RIsReg.SelectedValue = SysBLL.getIsReg() ? "1" : "0";
            rIsChecked.SelectedValue = SysBLL.getIsChecked() ? "1" : "0";
        }
    }
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        // The setters run one after another. If a parse fails, for example "abc" in the
        // least-money box, the settings saved before that point stay saved and the later ones are
        // skipped.
        try
        {
            SysBLL.setSiteName(txtSiteName.Text.Trim());
            SysBLL.setSiteURL(txtSiteURL.Text.Trim());
            // Least money and deduction money accept decimals, but the two deduct fields go
            // through Convert.ToInt32, so "5.5" throws there.
            SysBLL.setLeastMoney(float.Parse(txtLeastMoney.Text.Trim()));
            SysBLL.setCardDeduct(Convert.ToInt32(txtCardDeduct.Text.Trim()));
            SysBLL.setMobileDeduct(Convert.ToInt32(txtMobileDeduct.Text.Trim()));
            SysBLL.setDeductionMoney(float.Parse(txtDeductionMoney.Text.Trim()));
            SysBLL.setSiteQQ(kef1.Text.Trim(), 13);
            SysBLL.setSiteQQ(kef2.Text.Trim(), 14);
            SysBLL.setSiteQQ(kef3.Text.Trim(), 15);
            SysBLL.setSiteQQ(tousu.Text.Trim(), 16);
            SysBLL.setSiteQQ(caiwu.Text.Trim(), 17);
            SysBLL.setSiteQQ(jishuqq.Text.Trim(), 18);
            SysBLL.setSiteQQ(fenliu.Text.Trim(), 11);
            SysBLL.setSiteQQ(txnum.Text.Trim(), 19);
            SysBLL.setIsReg(Convert.ToInt32(RIsReg.SelectedItem.Value));
            SysBLL.setIsChecked(Convert.ToInt32(rIsChecked.SelectedItem.Value));
            ShowMessage("admin_sysconfig.aspx", "修改系统配置成功", 2000);
        }
        catch (Exception ex)
        {
            // The exception propagates, so no confirmation is shown.
            throw ex;
        }
    }
}
