/*
 * Shows a user's available balance and bank details and lets them ask to withdraw the whole
 * balance. Page_Load reads the balance on every request, fills the name and bank fields on the
 * first load, and disables the button when the balance parses to 0. The click handler reads the
 * balance again and checks today's withdrawal count against a configured limit. It then adds a
 * tixian record for the full amount with no fee, and on success calls OrderBLL.UpdateOrderState
 * for the user.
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
using SystemBLL.User;
using SystemModel.User;
public partial class UserApp_applySettlingPage : System.Web.UI.Page
{
    protected int userID = 0;
    /// <summary>
    /// OrderBLL returns the balance as a string; both handlers parse it with TryParse, so text that
    /// does not parse counts as 0.
    /// </summary>
    public string accountkeyong =""; //账户可用余额
    protected string userName;  //户名

    protected string bankUser = ""; //银行户名
    protected string bankType = ""; //开户银行
    protected string bankAddress = ""; //开户行地址
    protected string bankCard = ""; //银行卡号  
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        accountkeyong = SystemBLL.Order.OrderBLL.GetZhangHuKeYongYuE(userID);
        if (!IsPostBack)
        {
            InitData(); //数据初始化

            //给按钮赋值
            HiddenField1.Value = accountkeyong;
            decimal balance = 0;
            decimal.TryParse(accountkeyong, out balance);
            Button1.Attributes.Add("class", "enable");
            // A zero or unparsable balance switches the button to the enable-hui class and
            // disables it.
            if (balance == 0)
            {
                Button1.Attributes.Add("class", "enable-hui");
                Button1.Enabled = false;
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
    private void InitData()
    {
        #region 获取用户户名
        UserInfoModel umodel = new UserInfoModel();
        umodel.id = userID;
        DataSet moneyInfo = SystemBLL.User.UserInfoBLL.GetMoneyInfo(umodel);

        userName = moneyInfo.Tables["ds"].Rows[0]["userName"].ToString();  //获取用户名
        #endregion
        GetData();

        #region 显示用户现在的账户信息
        UserInfoModel usermodel = new UserInfoModel();
        usermodel.id = userID;
        DataSet ds = SystemBLL.User.UserInfoBLL.GetUser(usermodel);
        bankUser = ds.Tables["ds"].Rows[0]["bankUser"].ToString();
        bankType = ds.Tables["ds"].Rows[0]["bankType"].ToString();
        bankAddress = ds.Tables["ds"].Rows[0]["bankAddress"].ToString();
        bankCard = ds.Tables["ds"].Rows[0]["bankCard"].ToString();
        #endregion
    }
    private void GetData()
    {
        ReckoningModel model = new ReckoningModel();
        model.types = (int)EnumClass.ZhuanZhangType.GETZHANGDAN;
        model.userID = userID;
        DataSet ds = SystemBLL.Sys.ReckoningBLL.GetList(model);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The amount is read from OrderBLL at click time, not from HiddenField1, so the withdrawal
        // uses the balance as it is now.
        string balanceText = SystemBLL.Order.OrderBLL.GetZhangHuKeYongYuE(userID);  //可提余额
        decimal money = 0;
        decimal.TryParse(balanceText, out money);
        // Response.End stops the request here, so a zero balance writes no record.
        if (money == 0)
        {
            Response.Write("<script>alert('余额不足!');history.go(-1);</script>");
            Response.End();
        }
        SystemModel.Tixian.tixian withdrawal = new SystemModel.Tixian.tixian();
        withdrawal.userid = userID;
        withdrawal.money = money;
        withdrawal.ischeck = 0;
        withdrawal.createtime = DateTime.Now.ToString();
        withdrawal.checktime = "";
        withdrawal.shouxufei = 0;
        // No fee is taken, so actmoney equals money: a balance of 150.00 records money 150.00 and
        // actmoney 150.00.
        withdrawal.actmoney = money;
        // The limit comes from site setting 19; int.Parse throws if that setting is not a whole
        // number.
        int maxDailyWithdrawals = int.Parse(SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(19));//每天最大提现次数
        int todayWithdrawals= SystemBLL.Tixian.tixianBLL.GetTxNumber(userID); //当前的提现次数
        // The test is strictly less than: with a limit of 3, a user with 2 withdrawals today can
        // withdraw, and one with 3 is refused.
        if (todayWithdrawals < maxDailyWithdrawals)
        {
            int result = SystemBLL.Tixian.tixianBLL.Add(withdrawal);
            // Add must return a positive value to count as success, and only then are the user's
            // orders updated.
            if (result > 0)
            {
                //把状态位全部进行改动
                SystemBLL.Order.OrderBLL.UpdateOrderState(userID);
                Response.Write("<script>alert('提现成功，请等待处理...');location.href='applysettlingpage.aspx';</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script>alert('提现失败，请稍后操作...');history.go(-1);</script>");
                Response.End();
            }
        }
        else
        {
            Response.Write("<script>alert('您今天的提现次数已经用完！');history.go(-1);</script>");
            Response.End();
        }
    }
}
