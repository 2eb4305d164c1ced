using System;
using System.Diagnostics;

namespace Utils
{
    public static class LogUtil
    {
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"></param>       
        public static void LogLine(string message, string level = "info", bool console = true, bool logFile = true)
        {
            // H is a 24-hour clock, and fields are not zero-padded. For example, 14:05:07 prints
            // as "14:5:7". "/" becomes the culture's date separator.
            string dset = String.Format("{0:yyyy/M/d H:m:s} [{1}] ", DateTime.Now, level);
            if (console)
            {
                Console.Write(dset);
                Console.WriteLine(message);
            }
            if (logFile)
            {
                // Trace output goes only to the listeners configured for the process.
                Trace.Write(dset);
                Trace.WriteLine(message);
            }
        }

        public static void LogError(string message)
        {
            LogUtil.LogLine(message, "error", true, true);
        }
        public static void LogError(Exception ex)
        {
            LogError(ex.ToString());
        }
    }
}
