/*
 * Appends one timestamped line per call to a single shared log file in the temp folder; a static
 * lock keeps threads in this process from interleaving their lines.
 */
using System;
using System.IO;

namespace DaldaZo.Class
{
    public class DebugWriter
    {
        private static readonly object m_lock = new object();

        // the log file: DaldaZo.log in the user's temp folder
        private static readonly string m_strLogFilePath = Path.Combine(Path.GetTempPath(), "DaldaZo.log");

        public static void WriteLog(string strMsg)
        {
            lock (m_lock)
            {
                File.AppendAllText(m_strLogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + strMsg + Environment.NewLine);
            }
        }
    }
}
