/*
 * Appends timestamped lines to a log file beside the current web request's path, writing any
 * failure to the console instead of throwing.
 */
using System;

namespace com.ralvatec {
    public partial class log
    {

        public static void logstr(string str)
        {
            try
            {
                // MapPath resolves the name relative to the current request, so callers on
                // different paths can write to different files; append mode keeps earlier entries.
                System.IO.StreamWriter writer = new System.IO.StreamWriter(System.Web.HttpContext.Current.Server.MapPath("RalvaTec_Card.log"), true);
                writer.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                writer.WriteLine("[" + System.DateTime.Now.ToString() + "]" + str);
                writer.Flush();
                writer.Close();
            }
            catch (Exception E)
            {
                // Errors are not rethrown, so logging never interrupts the caller; this includes
                // having no current HttpContext.
                Console.WriteLine(E);
            }
        }
    }
}
