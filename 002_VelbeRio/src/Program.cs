/*
 * Starts the WinForms app in one of two modes chosen by command-line flags: an update dialog
 * guarded by a named mutex, or the main view built from user, password and aircraft values.
 * Logging is pointed at a temp folder first. A configuration error traced to a user.config file
 * deletes that file and starts console.exe; otherwise a reinstall message is shown. Unhandled
 * UI-thread exceptions end the app.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using VelbeRio.Core;
using Console.Classes.VersionTools;
using NLog;
using GalsaZa.WebDav.BrowserControl;

namespace VelbeRio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // saves console logs in the folder on % Temp%
            //apply path to my log file.
            LogManager.Configuration.Variables["basedir"] = Path.Combine(Path.GetTempPath(), "ConsoleLogs");
            // Uses the same temp subfolder as the NLog basedir variable, so both logs land
            // together.
            FileLogger.LogFile = Path.Combine(Path.GetTempPath(), "ConsoleLogs", "WebDAVlog.txt");

            // Subscribed before either Application.Run, so both forms' UI-thread exceptions reach
            // the handler.
            Application.ThreadException += Application_ThreadException;

            try
            {
                if (ExternalProcessHelper.IsParamExists(args, "-autoupdate"))
                {
                    Mutex updaterAppMutex = new Mutex(true, ConfigurationManager.AppSettings["UpdaterMutexName"]);

                    try
                    {
                        // A zero timeout tests ownership without blocking; when another process
                        // holds the mutex the wait fails and no dialog runs, while this thread's
                        // own ownership makes the wait succeed.
                        if (updaterAppMutex.WaitOne(TimeSpan.Zero, true))
                        {
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);
                            Application.Run(new dlgUpdate(ExternalProcessHelper.GetTokenValue(args, "-autoupdate")));
                        }
                    }
                    finally
                    {
                        updaterAppMutex.Close();
                    }
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new RenneVikGroundView(
                        userName: ExternalProcessHelper.GetTokenValue(args, "-user"),
                        userPassword: ExternalProcessHelper.GetTokenValue(args, "-password"),
                        aircraftKuserdir: ExternalProcessHelper.GetTokenValue(args, "-aircraft")));
                }
            }

            catch (ConfigurationErrorsException ex)
            {
                HandleConfigError(ex);
            }
        }

        private static void HandleConfigError(ConfigurationErrorsException ex)
        {
            var filename = ex.Filename;

            // The filename may sit on a wrapped exception, so the chain of inner
            // ConfigurationErrorsException objects is followed until a name appears or the chain
            // ends in null or another type.
            while (string.IsNullOrEmpty(filename) && ex != null)
            {
                ex = ex.InnerException as ConfigurationErrorsException;
                filename = ex?.Filename;
            }

            // ToLower lets the user.config name match in any letter case.
            if (!string.IsNullOrEmpty(filename) && filename.ToLower().Contains("user.config"))
            {
                // Config Error in user.config ask for delete file and restart
                if (File.Exists(filename))
                {
                    FileInfo fileInfo = new FileInfo(filename);
                    FileSystemWatcher FSW = new FileSystemWatcher(fileInfo.Directory.FullName, fileInfo.Name);
                    File.Delete(filename);
                    // If the file still exists after File.Delete returns, the watcher waits
                    // without timeout for its Deleted event before console.exe starts.
                    if (File.Exists(filename))
                    {
                        FSW.WaitForChanged(WatcherChangeTypes.Deleted);
                    }
                }

                Process.Start("console.exe");
            }
            else
            {
                MessageBox.Show("Configuration file corrupted. Please reinstall application.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.TraceError("{0}: Thread Exception:\r\n {1}\r\nStack trace:\r\n{2}", DateTime.UtcNow, e.Exception.Message, e.Exception.StackTrace);
            AppLogger.Fatal(e.Exception);
            MessageBox.Show("Sorry, something went wrong, please contact your System Administrator.", "Error");
            // Exiting after the message stops the app instead of continuing after an unhandled
            // UI-thread exception.
            Application.Exit();
        }
    }
}
