/*
 * Appends one timestamped line to a file under a shared static directory, opening the file anew on
 * each call and printing any failure to the console instead of throwing.
 */
namespace com.ralvatec {
    using System;
    using System.IO;

    /// <summary>
    /// 做log日志记录
    /// </summary>
    public partial class log {
        /// <summary>
        /// 指定日志文件的目录
        /// </summary>
        public static String logdir = @"c:/";

        /// <summary>
        /// 做普通log日志
        /// </summary>
        public static void logstr(String logFileName, String str) {
            try {
                FileStream fs;
                StreamWriter mySw;
                // The path is plain concatenation, so logdir must end in a separator: "c:/" +
                // "a.log" gives "c:/a.log".
                fs = new FileStream(logdir + logFileName, FileMode.OpenOrCreate,
                        FileAccess.Write);
                mySw = new StreamWriter(fs);
                // OpenOrCreate starts at offset 0, so seeking to the end makes the line append
                // rather than overwrite existing text.
                mySw.BaseStream.Seek(0, SeekOrigin.End);
                mySw.WriteLine("[" + DateTime.Now.ToString() + "]" + str);
                mySw.Flush();
                mySw.Close();
            } catch (Exception e) {
                Console.WriteLine(e);
            }

        }
    }
}
