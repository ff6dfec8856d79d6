/*
 * Holds the ZhuanZhangType enum, whose only member GETZHANGDAN equals 1.
 */
using System;

public class EnumClass
{
    /// <summary>
    /// 转账类型（Reckoning.types：0代理，1商户）
    /// </summary>
    public enum ZhuanZhangType
    {
        GETZHANGDAN = 1
    }
}
