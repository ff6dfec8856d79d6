// Stand-in for the card gateway SDK's DES helper (Dess): encrypts a card number or password with
// DES (CBC, PKCS7 padding, the 8-character key as both key and IV) and returns it as Base64.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace com.utils.comm
{
    public class Dess
    {
        public static string Encrypt(string pToEncrypt, string sKey)
        {
            byte[] key = Encoding.ASCII.GetBytes(sKey);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                des.Key = key;
                des.IV = key;
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] input = Encoding.UTF8.GetBytes(pToEncrypt);
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
