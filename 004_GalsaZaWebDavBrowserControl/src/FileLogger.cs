using System;
using System.IO;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Logger;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// Log file of the WebDAV part. Messages are appended with their time; session messages below
    /// <see cref="Level"/> are left out. Nothing is written while no file is set.
    /// </summary>
    public static class FileLogger
    {
        private static readonly object sync = new object();

        public static string LogFile { get; set; }

        public static LogLevel Level { get; set; } = LogLevel.Info;

        public static void WriteMessage(string message)
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(LogFile))
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFile)));
                File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Handler of <see cref="WebDavSession.WebDavMessage"/>.
        /// </summary>
        public static void WebDavMessage(object sender, WebDavMessageEventArgs e)
        {
            if (e.LogLevel >= Level)
                WriteMessage(e.LogLevel + " " + e.Message);
        }

        /// <summary>
        /// Handler of <see cref="WebDavSession.WebDavError"/>.
        /// </summary>
        public static void WebDavError(object sender, WebDavErrorEventArgs e)
        {
            if (LogLevel.Error >= Level)
                WriteMessage(LogLevel.Error + " " + e.Exception);
        }
    }
}
