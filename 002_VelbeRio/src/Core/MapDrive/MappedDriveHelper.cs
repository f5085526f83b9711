/*
 * Finds unused drive letters, maps and unmaps network shares as local drives, and keeps a
 * caller-held list of MappedDrive entries in step with those mappings. Map returns a MappedDrive
 * whose Drive and Url are the ones Unmap later passes back to NetworkDrive. UnmapSelected and
 * UnmapAll unmap entries and then remove them from the caller's list. PrepareBeforeMap checks the
 * WebClient Windows service before mapping, enabling or starting it when needed. It reports
 * failures in a message box and returns false rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using aejw.Network;

namespace VelbeRio.Core.MapDrive
{
    static class MappedDriveHelper
    {
        public static IEnumerable<string> GetFreeDrivesLetters(bool throwException = true)
        {
            var freeDrives = new List<string>();
            // Runs from 'C' to 'Z' inclusive, giving 24 candidates in the "X:\" form that
            // Directory.GetLogicalDrives returns, so plain string comparison can match them.
            for (int l = 'C'; l < 'Z'+1; l++)
            {
                freeDrives.Add($"{Convert.ToChar(l)}:\\");
            }

            freeDrives = freeDrives
                .Where(l => !Directory.GetLogicalDrives().Any(d => d.Equals(l, StringComparison.InvariantCultureIgnoreCase)))
                .ToList();

            // With throwException set to false, an empty list is returned instead of an exception.
            if (throwException && freeDrives.Count == 0)
            {
                throw new ApplicationException("No free drive letter.");
            }
            return freeDrives;
        }

        /// <summary>
        /// The drive default "" is passed as LocalDrive unchanged, and the returned MappedDrive
        /// keeps that same string, so its ToString then shows only the URL.
        /// </summary>
        public static MappedDrive Map(string url, string login = null, string password = null, string drive = "")
        {
            NetworkDrive networkDrive = new NetworkDrive
            {
                LocalDrive = drive,
                ShareName = url,
                Force = true,
                Persistent = false,
                PromptForCredentials = false,
                SaveCredentials = false
            };
            // Any exception from MapDrive propagates, so a MappedDrive is returned only after the
            // mapping call has succeeded.
            networkDrive.MapDrive(login, password);
            return new MappedDrive
            {
                Drive = drive,
                Url = url,
            };
        }

        /// <summary>
        /// Exceptions from UnMapDrive are not caught here; UnmapAll catches them, UnmapSelected
        /// does not.
        /// </summary>
        public static void Unmap(MappedDrive drive)
        {
            NetworkDrive networkDrive = new NetworkDrive
            {
                LocalDrive = drive.Drive,
                ShareName = drive.Url,
                Force = true,
                Persistent = false
            };
            networkDrive.UnMapDrive();
        }

        public static void UnmapSelected(this IList<MappedDrive> mds, IEnumerable<MappedDrive> drives)
        {
            foreach (var drive in drives)
            {
                // Each drive is unmapped before it is removed, so if Unmap throws, earlier drives
                // are already gone from the list while that one and later ones stay.
                Unmap(drive);
                mds.Remove(drive);
            }
        }

        public static void UnmapAll(this IList<MappedDrive> mds)
        {
            foreach (var drive in mds)
            {
                try
                {
                    // A failure is logged as a warning and the loop moves on, so one bad entry
                    // does not stop the others from being unmapped.
                    Unmap(drive);
                }
                catch (Exception ex)
                {
                    AppLogger.Warn("Unmap all finished with errors " + ex.Message);
                }
            }
            // The list is cleared even when some unmaps failed, so entries whose unmap failed are
            // dropped as well.
            mds.Clear();
        }



        /// <summary>
        /// Проверяет и устанавливает необходимые параметры для разделения ресурсов
        /// </summary>
        public static bool PrepareBeforeMap()
        {
            // WebClient is the Windows WebDAV client service, which the error messages below refer
            // to as the webdav feature.
            var winServiceName = "WebClient";
            try
            {
                var startType = WinServiceHelper.GetStartupType(winServiceName);
                var status = WinServiceHelper.GetStatus(winServiceName);

                // A disabled service is first switched to Automatic and then started. A
                // SecurityException here gets a message about registry access; any other failure
                // gets a generic message. Both are rethrown as ApplicationException and reach the
                // generic catch below, which shows that text.
                if (startType == WinServiceStartupType.Disabled)
                {
                    try
                    {
                        WinServiceHelper.SetStartupType(winServiceName, WinServiceStartupType.Automatic);
                        WinServiceHelper.Start(winServiceName);
                    }
                    catch (System.Security.SecurityException)
                    {
                        throw new ApplicationException($"<{winServiceName}> service is disabled. \r\nStarup Type must be set to Automatic, but no access to Windows registry.\r\nRun console as administrator or contact your system administrator.\r\nIt should be done once for tune webdav feature in registry.");
                    }
                    catch (Exception)
                    {
                        throw new ApplicationException($"<{winServiceName}> service can't start. \r\nRun console as administrator or contact your system administrator.");
                    }
                }
                else if (startType == WinServiceStartupType.AutomaticDelayed ||
                    startType == WinServiceStartupType.Automatic)
                {
                    // An automatic service is only started when it is stopped. Any other start
                    // type, such as Manual, and any running state fall through untouched and still
                    // return true.
                    if (status == ServiceControllerStatus.Stopped)
                    {
                        try
                        {
                            WinServiceHelper.Start(winServiceName);
                        }
                        catch (Exception)
                        {
                            throw new ApplicationException($"<{winServiceName}> service can't start. \r\nRun console as administrator or contact your system administrator.");
                        }
                    }
                }
                return true;
            }
            catch (System.Security.SecurityException ex)
            {
                // Only a SecurityException raised by the initial startup-type or status queries
                // lands here, because the ones inside the disabled branch were already wrapped
                // into ApplicationException.
                AppLogger.Error(ex);
                MessageBox.Show("No access to Windows registry.\nRun console as administrator or contact your system administrator.\nIt should be done once for tune webdav feature in registry.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex);
                MessageBox.Show(ex.Message,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached only after an error has been logged and shown, so callers see false rather
            // than an exception.
            return false;
        }

        public static bool ISDriveExists(string path)
        {
            // Needs the exact "C:\" form; "C:" or "C:\folder" return false. Letter case is
            // ignored.
            return Directory.GetLogicalDrives().Any(d => string.Equals(path, d, StringComparison.InvariantCultureIgnoreCase));
        }

        public static bool ISNetFolderExists(string path)
        {
            // Despite the name, this accepts any folder path, local or network.
            return Directory.Exists(path);
        }
    }
}
