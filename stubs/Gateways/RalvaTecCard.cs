// Stand-in for the RalvaTec card-payment SDK (com.ralvatec.cmbn.SZX): submits a card to the gateway
// server to server (address from appSettings "RalvaTecCardUrl") with an HMAC-MD5 signature, checks
// the signature of the gateway's answer and of its callback, and logs through com.ralvatec.log.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using com.ralvatec.utils;

namespace com.ralvatec.cmbn
{
    public class SZXCallbackResult
    {
        public string R1_Code;
        public string P2_Order;
        public string P3_Amt;
        /// <summary>回调带来的签名</summary>
        public string Hmac;
        /// <summary>为空表示签名正确</summary>
        public string ErrMsg;
    }

    public class SZXResult
    {
        public string R0_Cmd;
        public string R1_Code;
        public string R6_Order;
        public string Rq_ReturnMsg;
        public string Hmac;
        /// <summary>为空表示提交成功且应答签名正确</summary>
        public string ErrMsg;
    }

    public class SZX
    {
        public static void logURL(string str)
        {
            log.logstr(str);
        }

        /// <summary>校验充值卡回调：HMAC 为除 hmac 外各参数按顺序连接</summary>
        public static SZXCallbackResult VerifyCallback(string r0_Cmd, string r1_Code, string p1_MerId, string p2_Order, string p3_Amt, string p4_FrpId, string p5_CardNo, string p6_confirmAmount, string p7_realAmount, string p8_cardStatus, string p9_MP, string pb_BalanceAmt, string pc_BalanceAct, string hmac)
        {
            SZXCallbackResult result = new SZXCallbackResult();
            result.R1_Code = r1_Code;
            result.P2_Order = p2_Order;
            result.P3_Amt = p3_Amt;
            result.Hmac = hmac;
            string local = Digest.HmacSign(r0_Cmd + r1_Code + p1_MerId + p2_Order + p3_Amt + p4_FrpId + p5_CardNo + p6_confirmAmount + p7_realAmount + p8_cardStatus + p9_MP + pb_BalanceAmt + pc_BalanceAct, Digest.Key);
            if (string.IsNullOrEmpty(hmac) || !string.Equals(local, hmac, StringComparison.OrdinalIgnoreCase))
                result.ErrMsg = "交易签名被篡改";
            return result;
        }

        /// <summary>
        /// 提交充值卡（直连）。请求 HMAC 为 "ChargeCardDirect"+商户号+各参数按顺序连接；
        /// 应答为每行 key=value，HMAC 为 r0_Cmd+r1_Code+r6_Order+rq_ReturnMsg。
        /// </summary>
        public static SZXResult AnnulCard(string p2_Order, string p3_Amt, string p4_verifyAmt, string p5_Pid, string p6_Pcat, string p7_Pdesc, string p8_Url, string pa_MP, string pa7_cardAmt, string pa8_cardNo, string pa9_cardPwd, string pd_FrpId, string pr_NeedResponse, string pz_userId, string pz1_userRegTime)
        {
            string[] names = { "p0_Cmd", "p1_MerId", "p2_Order", "p3_Amt", "p4_verifyAmt", "p5_Pid", "p6_Pcat", "p7_Pdesc", "p8_Url", "pa_MP", "pa7_cardAmt", "pa8_cardNo", "pa9_cardPwd", "pd_FrpId", "pr_NeedResponse", "pz_userId", "pz1_userRegTime" };
            string[] values = { "ChargeCardDirect", Digest.MerId, p2_Order, p3_Amt, p4_verifyAmt, p5_Pid, p6_Pcat, p7_Pdesc, p8_Url, pa_MP, pa7_cardAmt, pa8_cardNo, pa9_cardPwd, pd_FrpId, pr_NeedResponse, pz_userId, pz1_userRegTime };
            Encoding gb = Encoding.GetEncoding("gb2312");
            StringBuilder body = new StringBuilder();
            for (int i = 0; i < names.Length; i++)
                body.Append(names[i]).Append("=").Append(HttpUtility.UrlEncode(values[i] ?? "", gb)).Append("&");
            body.Append("hmac=").Append(Digest.HmacSign(string.Concat(values), Digest.Key));
            logURL("ChargeCardDirect " + p2_Order + " " + pd_FrpId);

            SZXResult result = new SZXResult();
            string answer;
            try
            {
                byte[] data = Encoding.ASCII.GetBytes(body.ToString());
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["RalvaTecCardUrl"]);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), string.IsNullOrEmpty(response.CharacterSet) ? gb : Encoding.GetEncoding(response.CharacterSet)))
                    answer = reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                result.ErrMsg = ex.Message;
                return result;
            }
            foreach (string line in answer.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string v = line.Substring(eq + 1).Trim();
                switch (line.Substring(0, eq).Trim())
                {
                    case "r0_Cmd": result.R0_Cmd = v; break;
                    case "r1_Code": result.R1_Code = v; break;
                    case "r6_Order": result.R6_Order = v; break;
                    case "rq_ReturnMsg": result.Rq_ReturnMsg = v; break;
                    case "hmac": result.Hmac = v; break;
                }
            }
            string local = Digest.HmacSign(result.R0_Cmd + result.R1_Code + result.R6_Order + result.Rq_ReturnMsg, Digest.Key);
            if (!string.Equals(local, result.Hmac, StringComparison.OrdinalIgnoreCase))
                result.ErrMsg = "应答签名无效";
            return result;
        }
    }
}
