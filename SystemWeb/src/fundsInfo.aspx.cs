/*
 * On the first load, fills three strings the markup prints (today's income, the available balance
 * and the amount being withdrawn) from OrderBLL for the userID in place after this.CheckUser runs.
 */
using System;
using SystemModel.Sys;
using SystemBLL.Sys;

public partial class UserApp_fundsInfo : BasePage
{
    public string todayincomemoney = string.Empty;//今日收入
    public string accountkeyong = "";    //账户可用余额
    public string tixianzhongjine = "";  //提现中金额
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            todayincomemoney = SystemBLL.Order.OrderBLL.GetTodayIncomeMmoney(userID);
            accountkeyong = SystemBLL.Order.OrderBLL.GetZhangHuKeYongYuE(userID);
            tixianzhongjine = SystemBLL.Order.OrderBLL.GetTixianZhongMoney(userID);
        }
    }
        
    
}
