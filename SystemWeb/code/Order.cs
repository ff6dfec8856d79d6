/*
 * Static helpers for recharge orders: a lock-guarded generator of order numbers, a tiered bonus
 * calculator, a switch that picks a template's rule string for a payment channel, and a trimmer
 * for a channel code. The generator keeps a static counter that every request in the process
 * shares. Both public bonus methods get their percentage from GetGudingPercent, which parses a
 * rule string such as the one getPaylistType_card returns.
 */
using System;
using SystemModel.Template;

/// <summary>
/// 订单辅助方法
/// </summary>
public class Order
{
    /// <summary>
    /// billLock serializes changes to billSeq, so two calls in the same millisecond get different
    /// three-digit suffixes.
    /// </summary>
    private static readonly object billLock = new object();
    private static int billSeq = 0;

    /// <summary>
    /// 生成订单号（时间到毫秒+3位序号）
    /// </summary>
    public static string GetCardBillno()
    {
        lock (billLock)
        {
            // The counter runs 1..999 and then wraps to 0: after 999 it becomes 0 and is formatted
            // as "000". Up to 1000 calls in one millisecond therefore get distinct numbers.
            billSeq = (billSeq + 1) % 1000;
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + billSeq.ToString("000");
        }
    }

    /// <summary>
    /// 按金额取阶梯赠送比例。格式 "i:金额,比例|..."，i=0为"充值不足X元"，1-6为"充值满X元"
    /// </summary>
    private static decimal GetGudingPercent(string zfpay, decimal money)
    {
        decimal underPercent = 0;
        decimal fullPercent = 0;
        // -1 means no "full" tier has matched yet; a threshold of 0 is still a valid match.
        decimal fullMoney = -1;
        foreach (string item in zfpay.Split('|'))
        {
            // Turns "1:100,5" into ["1","100","5"]. Entries with fewer than three parts or with
            // non-numeric values are skipped.
            string[] parts = item.Replace(':', ',').Split(',');
            decimal stepMoney, stepPercent;
            if (parts.Length < 3 || !decimal.TryParse(parts[1], out stepMoney) || !decimal.TryParse(parts[2], out stepPercent))
            {
                continue;
            }
            // Tier 0 ("under X"): each matching entry overwrites underPercent, so the last
            // matching entry in the string wins.
            if (parts[0].Trim() == "0")
            {
                if (money < stepMoney)
                {
                    underPercent = stepPercent;
                }
            }
            else if (money >= stepMoney && stepMoney > fullMoney)
            {
                // Among the "full" tiers, the highest threshold not above money wins, whatever
                // their order. Example: tiers 100→5 and 500→10 with money 300 give 5.
                fullMoney = stepMoney;
                fullPercent = stepPercent;
            }
        }
        // A matched "full" tier takes precedence over tier 0. If nothing matches, or the string is
        // empty, the result is 0.
        return fullMoney >= 0 ? fullPercent : underPercent;
    }

    /// <summary>
    /// 阶梯赠送的游戏币：充值比例×金额×赠送比例
    /// </summary>
    public static decimal getgudingmoney(string zfpay, int rechargeProportion, decimal money)
    {
        // Example: proportion 10, money 100 and percent 5 give 10*100*5/100 = 50.
        return rechargeProportion * money * GetGudingPercent(zfpay, money) / 100m;
    }

    /// <summary>
    /// 阶梯赠送折合的金额：金额×赠送比例
    /// </summary>
    public static decimal GetGudingTotalMoney(string zfpay, decimal money)
    {
        // The same percentage applied to money alone: 100 at 5% gives 5.
        return money * GetGudingPercent(zfpay, money) / 100m;
    }

    /// <summary>
    /// 取模板中某支付渠道的赠送设置
    /// </summary>
    public static string getPaylistType_card(int paylistid, TemplateModel tm)
    {
        // Ids 5 and 6 and any unmapped id return an empty string, which GetGudingPercent turns
        // into a zero bonus.
        switch (paylistid)
        {
            case 1: return tm.wyzf;
            case 2: return tm.zfb;
            case 3: return tm.cft;
            case 4: return tm.dxzf;
            case 7: return tm.szxqgk;
            case 8: return tm.ltczk;
            case 9: return tm.sdykt;
            case 10: return tm.jwykt;
            case 11: return tm.qbk;
            case 12: return tm.ztykt;
            case 13: return tm.jyykt;
            case 14: return tm.wmykt;
            case 15: return tm.wyykt;
            case 16: return tm.shykt;
            case 17: return tm.dxczk;
            case 18: return tm.thykt;
            case 19: return tm.wyzfk;
            case 20: return tm.wyqsczk;
            case 21: return tm.gyykt;
            case 22: return tm.zyykt;
            case 23: return tm.txykt;
            case 24: return tm.szxdfk;
            default: return "";
        }
    }

    /// <summary>
    /// 卡拉接口的卡类型：与Cz.aspx卡拉在线一样，直接用渠道代码(network)
    /// </summary>
    public static string Get_CardLa_PayType(string network)
    {
        // Null becomes an empty string, so callers always get a non-null code.
        return (network ?? "").Trim();
    }
}
