using System;
using System.IO;
using System.Text;
using System.Web;

namespace SystemBLL.Order
{
    /// <summary>
    /// 公用方法
    /// </summary>
    public class pub
    {
        /// <summary>
        /// 客户端IP（经代理时取HTTP_X_FORWARDED_FOR）
        /// </summary>
        public static string GetIp()
        {
            // HTTP_VIA is present only when a proxy added it. Only then is the forwarded address
            // preferred, and REMOTE_ADDR is still used if the proxy sent no forwarded header.
            HttpRequest request = HttpContext.Current.Request;
            if (request.ServerVariables["HTTP_VIA"] != null)
            {
                return request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? request.ServerVariables["REMOTE_ADDR"];
            }
            return request.ServerVariables["REMOTE_ADDR"];
        }

        /// <summary>
        /// 把服务器上的文件作为附件发送给浏览器，deleteFile为true时发送后删除该文件
        /// </summary>
        public static void DownloadFile(string filePath, string fileName, bool deleteFile)
        {
            HttpResponse response = HttpContext.Current.Response;
            // The whole file is read into memory first, so deleting it before the response is
            // written does not lose the content.
            byte[] data = File.ReadAllBytes(filePath);
            if (deleteFile)
            {
                File.Delete(filePath);
            }
            response.Clear();
            response.ContentType = "application/octet-stream";
            // The file name is UTF-8 URL-encoded so that non-ASCII names can be placed in the
            // header.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
            response.AddHeader("Content-Length", data.Length.ToString());
            response.BinaryWrite(data);
            response.Flush();
            // End stops the request here, so nothing the page would render afterwards is appended
            // to the file bytes.
            response.End();
        }
    }
}
