using System.Drawing;

namespace GamePay.Properties
{
    /// <summary>
    /// 程序资源（图标为空白占位图标 myico.ico）
    /// </summary>
    internal class Resources
    {
        internal static Icon myico
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("GamePay.Properties.myico.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
