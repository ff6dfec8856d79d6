using System;
using System.Web.Security;

/// <summary>
/// 加密
/// </summary>
public class Encrypt
{
    /// <summary>
    /// MD5加密（UTF-8，32位大写）
    /// </summary>
    public static string MD5Encrypt(string str)
    {
        return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");
    }
}
