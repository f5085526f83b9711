/*
 * Runs one self-update for a code ID. It gets the download URL from VersionChecker, downloads the
 * installer to a temp file and unpacks it if it is a zip. It then has the user close any running
 * console processes and launches the installer through a hidden cmd, which deletes the temporary
 * files afterwards. Progress text goes to OnUpdateMessage subscribers. The cancellation token is
 * checked between steps. CleanupPathes records the temp paths so they can be deleted on cancel or
 * error. CancelException maps to Cancel and any other exception maps to Error.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace VelbeRio.Core.VersionTools
{
    public class UpdateStageWorker
    {
        /// <summary>
        /// Temporary files or folders created during UpdateProcess; the catch blocks delete these,
        /// and the installer command line deletes them after a successful launch.
        /// </summary>
        private List<string> CleanupPathes = new List<string>();

        /// <summary>
        /// Only a final file with one of these extensions is launched; any other extension ends in
        /// the IOException below.
        /// </summary>
        private static readonly string[] RunableExtensions = new[]
                {
                    ".exe"
                    , ".msi"
                    , ".bat"
                };


        /// <summary>
        /// UpdateProcess passes a button caption ("Close") only with its final message, and sets
        /// disableCancelButton from the console-closing step onward, once cancelling is no longer
        /// offered.
        /// </summary>
        public delegate void GoUpdateMessage(string message, string btnCaption = null, bool disableCancelButton = false);
        public event GoUpdateMessage OnUpdateMessage;

        public EndUpdateState UpdateProcess(string CodeID, CancellationToken taskToken)
        {
            EndUpdateState result = EndUpdateState.OK;

            try
            {
                // The token is polled only between steps, so a running download or unpack is not
                // interrupted by it.
                if (taskToken.IsCancellationRequested)
                {
                    throw new CancelException();
                }

                UpdateMessage("Download new installer version for " + CodeID + "...");
                var filename = DownloadFile(CodeID);
                UpdateMessage("Download of file " + filename + " completed");
                CleanupPathes.Add(filename);

                if (taskToken.IsCancellationRequested)
                {
                    throw new CancelException();
                }

                // For a zip, the archive is deleted right after extraction and the cleanup list is
                // reset to hold only the extraction folder. The installer inside is found by the
                // ArchiveExeName setting.
                if (".zip".Equals(Path.GetExtension(filename), StringComparison.InvariantCultureIgnoreCase))
                {
                    UpdateMessage("Unpack zip downloaded file...");
                    var folderpath = UnpackZipFile(filename);
                    UpdateMessage($"Unpack into folder {folderpath} completed");

                    FileHelper.DeletePathes(CleanupPathes);
                    CleanupPathes.Clear();

                    CleanupPathes.Add(folderpath);
                    filename = Path.Combine(folderpath, ConfigurationManager.AppSettings["ArchiveExeName"]);
                    UpdateMessage($"Ready to install {filename}");
                }

                // Without a zip, filename is still the downloaded temp file itself.
                if (!File.Exists(filename))
                {
                    UpdateMessage("Installer file " + filename + " not exist. Cancelling update...", disableCancelButton: true);
                    throw new CancelException();
                }

                if (taskToken.IsCancellationRequested)
                {
                    throw new CancelException();
                }

                UpdateMessage("Close console application...", disableCancelButton: true);

                // The user declining to close the consoles ends the update as Cancel, not Error.
                if (!CloseRunnedConsoles())
                {
                    throw new CancelException();
                }

                if (taskToken.IsCancellationRequested)
                {
                    throw new CancelException();
                }
                UpdateMessage("Execute new version installer...", disableCancelButton: true);

                System.Diagnostics.Process process = null;
                if (RunableExtensions.Any(ext => ext.Equals(Path.GetExtension(filename), StringComparison.InvariantCultureIgnoreCase)))
                {
                    // The outer quotes around the whole /c command let cmd keep the inner quoted
                    // path. "&" runs the removal of the cleanup paths after the installer command
                    // finishes, e.g. /c ""C:\Temp\abc\setup.exe" args & <removal>".
                    string arguments = $"/c \"\"{filename}\" {ConfigurationManager.AppSettings["ArchiveExeArguments"]} & {FileHelper.ToCmdString(FileHelper.RmFiles(CleanupPathes), false)}\"";

                    process = ExternalProcessHelper.RunApplication("cmd", arguments, true, System.Diagnostics.ProcessWindowStyle.Hidden, true);
                }

                // process stays null when the extension is not runnable, and also when
                // RunApplication returns null.
                if (process == null)
                {
                    throw new IOException("Can not execute file: " + filename);
                }

                UpdateMessage("Waiting end of installer...", disableCancelButton: true);
                UpdateMessage("Done.", "Close");
            }
            catch (CancelException ex)
            {
                // Cancellations are logged at error level too, before the temp paths are deleted.
                AppLogger.Error(ex);
                UpdateMessage("Process cancelled.", "Close");
                FileHelper.DeletePathes(CleanupPathes);
                result = EndUpdateState.Cancel;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex);
                // The user sees the messages of the whole inner-exception chain plus the stack
                // trace.
                UpdateMessage($"Error: {GetExceptionDetails(ex)}, {ex.StackTrace}", "Close");
                FileHelper.DeletePathes(CleanupPathes);
                result = EndUpdateState.Error;
            }

            return result;
        }

        private string DownloadFile(string codeID)
        {
            var updateInfo = VersionChecker.GetCurrentVersion(codeID);

            // The temp file takes the extension of the file name in the download URL, e.g.
            // ".../setup.zip" gives a ".zip" temp file; that extension drives both the zip branch
            // and the runnable check.
            var tempfilename = UrlContentHelper.GetTempFileName(Path.GetExtension(Path.GetFileName(updateInfo.DownloadUrl)));

            UrlContentHelper.DownloadFile(updateInfo.DownloadUrl, tempfilename);

            return tempfilename;
        }

        private string UnpackZipFile(string filename)
        {
            // Extracts beside the archive into a folder named after it, e.g. C:\Temp\abc.zip into
            // C:\Temp\abc.
            var folderpath = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
            System.IO.Compression.ZipFile.ExtractToDirectory(filename, folderpath);
            return folderpath;
        }

        private bool CloseRunnedConsoles()
        {
            // Repeats until no console process is found, asking again after each close attempt. If
            // the lookup itself fails, the user is told to check manually and the method still
            // returns true.
            while (true)
            {
                List<System.Diagnostics.Process> processes;
                try
                {
                    processes = ExternalProcessHelper.GetConsoleProcesses();
                }
                catch (Exception ex)
                {
                    AppLogger.Error(ex);
                    MessageBox.Show("Could not define if the 'Console' application is open. Please make sure it is closed.", "Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                }

                if (processes.Count == 0)
                {
                    break;
                }

                if (MessageBox.Show("Need to close 'Console' applications for continue.\n Do you want do this?", "Question",
               MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly)
                    != DialogResult.OK)
                {
                    return false;
                }
                ExternalProcessHelper.CloseProcesses(processes);
            }
            return true;
        }

        private void UpdateMessage(string message, string btnCaption = null, bool disableCancelButton = false)
        {
            // With no subscribers the message is silently dropped.
            OnUpdateMessage?.Invoke(message, btnCaption, disableCancelButton);
        }

        private string GetExceptionDetails(Exception ex)
        {
            string details = ex.Message;
            if (ex.InnerException != null)
            {
                // Inner messages are appended with no separator between them.
                details += GetExceptionDetails(ex.InnerException);
            }
            return details;
        }
    }
}
