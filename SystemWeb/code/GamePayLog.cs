/*
 * Passes each log string unchanged to com.ralvatec.log.logstr.
 */
using System;

/// <summary>
/// 支付日志
/// </summary>
public class GamePayLog
{
    public static void wirteLog(string str)
    {
        com.ralvatec.log.logstr(str);
    }
}
