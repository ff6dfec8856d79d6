/*
 * Labels an IP string as unparsable, loopback, private or public from the address bytes alone,
 * with no lookup. GetIPAddressInfo adds the address family in front of that label and returns an
 * empty string when the text does not parse. Null input is treated as empty text.
 */
using System;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// IP信息（没有IP库，只区分本机、局域网与外网）
/// </summary>
public class GetIPInfo
{
    public static string GetIPAddress(string ip)
    {
        IPAddress addr;
        if (!IPAddress.TryParse(ip ?? "", out addr))
        {
            return "未知";
        }
        if (IPAddress.IsLoopback(addr))
        {
            return "本机";
        }
        if (IsPrivate(addr))
        {
            return "局域网";
        }
        return "外网";
    }

    public static string GetIPAddressInfo(string ip)
    {
        IPAddress addr;
        if (!IPAddress.TryParse(ip ?? "", out addr))
        {
            return "";
        }
        return (addr.AddressFamily == AddressFamily.InterNetworkV6 ? "IPv6 " : "IPv4 ") + GetIPAddress(ip);
    }

    private static bool IsPrivate(IPAddress addr)
    {
        if (addr.AddressFamily == AddressFamily.InterNetworkV6)
        {
            return addr.IsIPv6LinkLocal || addr.IsIPv6SiteLocal;
        }
        byte[] b = addr.GetAddressBytes();
        // Counts the IPv4 private ranges 10/8, 172.16/12 and 192.168/16 plus link-local 169.254/16
        // as LAN. For example, 172.20.x.x matches but 172.32.x.x does not.
        return b[0] == 10 || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168) || (b[0] == 169 && b[1] == 254);
    }
}
