/*
 * Symmetric DES encryption of UTF-8 text to Base64 and back. Both directions build the cipher
 * through GetDes. The key string is padded with '0' or cut to exactly 8 ASCII characters, and the
 * same bytes serve as both key and IV. Decrypt therefore only reverses Encrypt when the keys share
 * the same first 8 characters.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SystemComm
{
    /// <summary>
    /// DES加密/解密（密钥取前8位，结果为Base64）
    /// </summary>
    public class Encry
    {
        private static DESCryptoServiceProvider GetDes(string key)
        {
            // For example, "abc" becomes "abc00000" and "abcdefghij" becomes "abcdefgh". Null is
            // treated as empty text.
            byte[] k = Encoding.ASCII.GetBytes((key ?? "").PadRight(8, '0').Substring(0, 8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = k;
            des.IV = k;
            return des;
        }

        public static string Encrypt(string text, string key)
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            using (DESCryptoServiceProvider des = GetDes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                // Disposing the CryptoStream flushes the final padded block, so ms is read only
                // after this block ends.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] input = Convert.FromBase64String(text);
            using (DESCryptoServiceProvider des = GetDes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
