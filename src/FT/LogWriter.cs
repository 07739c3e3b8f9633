/*
 * Appends timestamped lines to a log file per module and per day, kept in the application's Logs
 * folder.
 */
using System;
using System.IO;
using System.Web;

namespace FT
{
    public static class LogWriter
    {
        private static readonly object objLock = new object();

        public static void WriteLog(string strPage, string strMethod, string strMessage, string strModule)
        {
            // Read once, so the date in the file name and the timestamp on the line match even
            // across midnight.
            DateTime dtNow = DateTime.Now;
            string strFolder = Path.Combine(HttpRuntime.AppDomainAppPath, "Logs");
            string strFile = Path.Combine(strFolder, strModule + "_" + dtNow.ToString("yyyyMMdd") + ".log");
            // Only one writer in this process appends at a time, so lines from concurrent requests
            // don't interleave.
            lock (objLock)
            {
                Directory.CreateDirectory(strFolder);
                File.AppendAllText(strFile, dtNow.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + ": " + strMessage + Environment.NewLine);
            }
        }
    }
}
