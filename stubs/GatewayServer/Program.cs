// A stand-in for the payment gateways' servers (card submission, Alipay notify_verify, ...): the site asks
// them server to server. It answers the gateway's "not paid"/failure answer unless a test has set a reply.
// Requests come direct (http://127.0.0.1:8099/path) or as a proxy (absolute URI in the request line),
// so hard-coded gateway hosts reach it through the site's <system.net><defaultProxy> setting.
//   POST /__set  match=<text in the request url or body>&reply=<body>   the next matching asks get reply
//   GET  /__last?match=<text>                                            the last matching ask (url, blank line, body)
//   GET  /__reset                                                        forget replies and asks
// Start: mono GatewayServer.exe [port]   (default 8099, bound to 127.0.0.1)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

class Program
{
    static readonly List<KeyValuePair<string, string>> replies = new List<KeyValuePair<string, string>>();
    static readonly List<string> asks = new List<string>();

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8099;
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("gateway stand-in on http://127.0.0.1:" + port + "/");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                string requestLine = ReadLine(stream);
                string host = "", line;
                int length = 0;
                while ((line = ReadLine(stream)) != "")
                {
                    int colon = line.IndexOf(':');
                    if (colon < 0) continue;
                    string name = line.Substring(0, colon).Trim().ToLower();
                    string value = line.Substring(colon + 1).Trim();
                    if (name == "content-length") length = int.Parse(value);
                    if (name == "host") host = value;
                }
                byte[] body = new byte[length];
                for (int read = 0; read < length; )
                    read += stream.Read(body, read, length - read);
                string bodyText = Encoding.UTF8.GetString(body);
                string target = requestLine.Split(' ')[1];
                string url = target.StartsWith("/") ? "http://" + host + target : target;
                Uri uri = new Uri(url);
                string reply = Answer(uri, bodyText);
                byte[] data = Encoding.UTF8.GetBytes(reply);
                string head = "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(data, 0, data.Length);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    static string Answer(Uri uri, string body)
    {
        NameValueCollection values = HttpUtility.ParseQueryString(uri.Query);
        values.Add(HttpUtility.ParseQueryString(body));
        lock (replies)
        {
            switch (uri.AbsolutePath)
            {
                case "/__set":
                    replies.Insert(0, new KeyValuePair<string, string>(values["match"], values["reply"]));
                    return "ok";
                case "/__reset":
                    replies.Clear();
                    asks.Clear();
                    return "ok";
                case "/__last":
                    for (int i = asks.Count - 1; i >= 0; i--)
                        if (asks[i].Contains(values["match"])) return asks[i];
                    return "";
            }
            string ask = HttpUtility.UrlDecode(uri.ToString()) + "\n\n" + HttpUtility.UrlDecode(body);
            asks.Add(ask);
            Console.WriteLine(ask);
            foreach (KeyValuePair<string, string> r in replies)
                if (ask.Contains(r.Key)) return r.Value;
            // the gateway's answer for an ask nobody paid for (19pay's card submission answers in XML)
            if (uri.AbsolutePath.EndsWith("orderdirect.do")) return "<response><result>F</result><resultstr></resultstr></response>";
            return uri.AbsolutePath.EndsWith("gateway.do") ? "false" : "fail";
        }
    }

    static string ReadLine(Stream stream)
    {
        StringBuilder sb = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
            if (b != '\r') sb.Append((char)b);
        return sb.ToString();
    }
}
