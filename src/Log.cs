/*
 * Appends timestamped status lines to IxlaDex.log in the program's start-up folder through one
 * shared instance. A single lock guards both creating the instance and every write, so lines
 * written from worker threads never interleave.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace IxlaDex
{
    internal class Log
    {
        private static Log m_instance = null;
        private static readonly object ms_lock = new object();
        private string m_logFile = Application.StartupPath + "\\IxlaDex.log";

        public static Log Instance()
        {
            lock (ms_lock)
            {
                if (m_instance == null)
                {
                    m_instance = new Log();
                }
                return m_instance;
            }
        }

        public void writeLog(string text, Log_Status status)
        {
            lock (ms_lock)
            {
                try
                {
                    // Each line reads "[timestamp] Status: text". A failed write is swallowed, so
                    // logging can never throw into its caller.
                    File.AppendAllText(m_logFile, "[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "] " + status + ": " + text + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
