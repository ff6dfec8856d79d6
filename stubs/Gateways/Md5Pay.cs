// Stand-in for the TenPay "md5 instant payment" helper class (Md5Pay): builds the signed payment
// URL (upper-case MD5 over the request fields and the key, GB2312) and checks the signature of the
// gateway's return. The gateway address comes from appSettings "TenPayUrl".
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;

public class Md5Pay
{
    private static readonly Encoding Charset = Encoding.GetEncoding("gb2312");

    public Md5Pay()
    {
        Date = DateTime.Now.ToString("yyyyMMdd");
    }

    /// <summary>商户号</summary>
    public string Bargainor_id { get; set; }
    /// <summary>商户密钥</summary>
    public string Key { get; set; }
    /// <summary>商品名称</summary>
    public string Desc { get; set; }
    /// <summary>金额（分）</summary>
    public long Total_fee { get; set; }
    /// <summary>商户订单号</summary>
    public string Sp_billno { get; set; }
    /// <summary>交易日期 yyyyMMdd，默认今天</summary>
    public string Date { get; set; }
    /// <summary>附加数据，原样返回</summary>
    public string Attach { get; set; }
    /// <summary>买家帐号</summary>
    public string Purchaser_id { get; set; }
    /// <summary>返回地址</summary>
    public string Return_url { get; set; }
    /// <summary>交易单号</summary>
    public string Transaction_id { get; set; }
    /// <summary>用户IP</summary>
    public string Spbill_create_ip { get; set; }
    /// <summary>支付结果，0为成功</summary>
    public int Pay_Result { get; set; }
    /// <summary>支付结果信息</summary>
    public string PayErrMsg { get; set; }

    /// <summary>当前时间的 Unix 时间戳（10位）</summary>
    public string UnixStamp()
    {
        return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
    }

    /// <summary>生成支付网关地址</summary>
    public bool GetPayUrl(out string url)
    {
        url = "";
        string gateway = ConfigurationManager.AppSettings["TenPayUrl"];
        if (string.IsNullOrEmpty(gateway))
            return false;
        string sign = GetMD5("cmdno=1&date=" + Date + "&bargainor_id=" + Bargainor_id
            + "&transaction_id=" + Transaction_id + "&sp_billno=" + Sp_billno + "&total_fee=" + Total_fee
            + "&fee_type=1&return_url=" + Return_url + "&attach=" + Attach
            + "&spbill_create_ip=" + Spbill_create_ip + "&key=" + Key);
        url = gateway + "?cmdno=1&date=" + Date + "&bargainor_id=" + Bargainor_id
            + "&transaction_id=" + Transaction_id + "&sp_billno=" + Sp_billno + "&total_fee=" + Total_fee
            + "&fee_type=1&return_url=" + HttpUtility.UrlEncode(Return_url, Charset)
            + "&attach=" + HttpUtility.UrlEncode(Attach, Charset)
            + "&spbill_create_ip=" + Spbill_create_ip
            + "&desc=" + HttpUtility.UrlEncode(Desc, Charset)
            + "&purchaser_id=" + HttpUtility.UrlEncode(Purchaser_id, Charset)
            + "&bank_type=0&sign=" + sign;
        return true;
    }

    /// <summary>读取并校验网关返回的参数；签名或商户号不符时返回 false</summary>
    public bool GetPayValueFromUrl(NameValueCollection query, out string errmsg)
    {
        errmsg = "";
        string cmdno = query["cmdno"] ?? "";
        string pay_result = query["pay_result"] ?? "";
        string date = query["date"] ?? "";
        string bargainor_id = query["bargainor_id"] ?? "";
        string transaction_id = query["transaction_id"] ?? "";
        string sp_billno = query["sp_billno"] ?? "";
        string total_fee = query["total_fee"] ?? "";
        string fee_type = query["fee_type"] ?? "";
        string attach = query["attach"] ?? "";
        string sign = query["sign"] ?? "";

        string mysign = GetMD5("cmdno=" + cmdno + "&pay_result=" + pay_result + "&date=" + date
            + "&transaction_id=" + transaction_id + "&sp_billno=" + sp_billno + "&total_fee=" + total_fee
            + "&fee_type=" + fee_type + "&attach=" + attach + "&key=" + Key);
        if (!string.Equals(mysign, sign, StringComparison.OrdinalIgnoreCase))
        {
            errmsg = "验证签名失败";
            return false;
        }
        if (bargainor_id != Bargainor_id)
        {
            errmsg = "商户号不符";
            return false;
        }
        int result;
        long fee;
        if (!int.TryParse(pay_result, out result) || !long.TryParse(total_fee, out fee))
        {
            errmsg = "参数错误";
            return false;
        }
        Pay_Result = result;
        PayErrMsg = query["pay_info"];
        Date = date;
        Transaction_id = transaction_id;
        Sp_billno = sp_billno;
        Total_fee = fee;
        Attach = attach;
        return true;
    }

    private static string GetMD5(string s)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] t = md5.ComputeHash(Charset.GetBytes(s));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < t.Length; i++)
                sb.Append(t[i].ToString("X2"));
            return sb.ToString();
        }
    }
}
