/*
 * Hashes UTF-8 text with MD5 into lowercase hex. The half form is the middle 16 of the 32
 * characters, positions 8 through 23.
 */
using System;

namespace SystemComm
{
    public class Utils
    {
        /// <summary>
        /// MD5默认为32位小写，如果half为true则是16位（与GamePay客户端的MD5相同）
        /// </summary>
        public static string MD5(string str, bool half)
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
            data = new System.Security.Cryptography.
                MD5CryptoServiceProvider().ComputeHash(data);
            string res = "";
            for (int i = 0; i < data.Length; i++)
            {
                // ToString("x") gives one digit for bytes under 16, so PadLeft restores the
                // leading zero. For example, 0x0A becomes "0a".
                res += data[i].ToString("x").PadLeft(2, '0');
            }
            if (half)
            {
                res = res.Substring(8, 16);
            }
            return res;
        }
    }
}
