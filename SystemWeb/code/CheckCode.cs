/*
 * Generates a four-character captcha on each request, keeps the text in session for the login
 * pages to compare, and returns it as an uncached PNG. One Random instance picks both the
 * characters and the ends of six noise lines. Each character is drawn in its own 14-pixel slot
 * inside a 64 by 24 bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// 验证码图片 (~/CheckCode.aspx)：四位大写字母/数字，存入 Session["checkcode"]，三个登录页都与它比较。
/// </summary>
public class CheckCode : System.Web.UI.Page
{
    private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

    protected void Page_Load(object sender, EventArgs e)
    {
        Random rnd = new Random();
        string code = "";
        for (int i = 0; i < 4; i++)
        {
            code += Chars[rnd.Next(Chars.Length)];
        }
        Session["checkcode"] = code;

        using (Bitmap image = new Bitmap(64, 24))
        using (Graphics g = Graphics.FromImage(image))
        {
            g.Clear(Color.White);
            // 干扰线
            for (int i = 0; i < 6; i++)
            {
                g.DrawLine(Pens.Silver, rnd.Next(64), rnd.Next(24), rnd.Next(64), rnd.Next(24));
            }
            using (Font font = new Font("DejaVu Sans Mono", 13, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                for (int i = 0; i < 4; i++)
                {
                    g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 4 + i * 14, 4);
                }
            }
            g.DrawRectangle(Pens.Silver, 0, 0, 63, 23);

            MemoryStream ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            Response.ClearContent();
            Response.ContentType = "image/png";
            // No-cache makes the browser fetch a fresh image, and so a fresh session code, on
            // every load instead of showing an old picture.
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            Response.BinaryWrite(ms.ToArray());
        }
    }
}
