// Stand-in for the Alipay gateway's .NET helper class (Gateway.AliPay): builds the MD5 signature
// over the sorted request parameters and asks the gateway's notify check over HTTP. The notify
// check goes to the address in appSettings "AliPayGateway" when set (the query the caller built is
// kept), so that a stand-in gateway on this machine can answer it.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Gateway
{
    public class AliPay
    {
        /// <summary>
        /// 参数排序后以 & 连接，末尾接上安全校验码，返回 MD5 签名
        /// </summary>
        public static string CreatUrl(string[] para, string _input_charset, string sign_type, string key)
        {
            string[] sorted = BubbleSort(para);
            StringBuilder prestr = new StringBuilder();
            for (int i = 0; i < sorted.Length; i++)
            {
                if (i > 0)
                    prestr.Append("&");
                prestr.Append(sorted[i]);
            }
            prestr.Append(key);
            return GetMD5(prestr.ToString(), _input_charset);
        }

        /// <summary>按字符序（ordinal）升序排列，返回新数组</summary>
        public static string[] BubbleSort(string[] r)
        {
            string[] a = (string[])r.Clone();
            for (int i = 0; i < a.Length; i++)
            {
                bool exchange = false;
                for (int j = a.Length - 2; j >= i; j--)
                {
                    if (string.CompareOrdinal(a[j + 1], a[j]) < 0)
                    {
                        string temp = a[j + 1];
                        a[j + 1] = a[j];
                        a[j] = temp;
                        exchange = true;
                    }
                }
                if (!exchange)
                    break;
            }
            return a;
        }

        /// <summary>按指定字符集取字节，返回小写十六进制 MD5</summary>
        public static string GetMD5(string s, string _input_charset)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
                StringBuilder sb = new StringBuilder(32);
                for (int i = 0; i < t.Length; i++)
                    sb.Append(t[i].ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>GET 请求，返回应答内容（出错时返回错误信息）</summary>
        public static string Get_Http(string a_strUrl, int timeout)
        {
            string gateway = ConfigurationManager.AppSettings["AliPayGateway"];
            if (!string.IsNullOrEmpty(gateway))
            {
                int q = a_strUrl.IndexOf('?');
                a_strUrl = gateway + (q < 0 ? "" : a_strUrl.Substring(q));
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(a_strUrl);
                request.Timeout = timeout;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default))
                {
                    return reader.ReadToEnd().Trim();
                }
            }
            catch (Exception exp)
            {
                return "错误：" + exp.Message;
            }
        }
    }
}
