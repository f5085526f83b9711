using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VelbeRio.Core
{
    public static class FileHelper
    {
        /// <summary>
        /// Empty names are skipped; a folder that can't be made is only logged.
        /// </summary>
        public static void TryCreateFolders(params string[] folders)
        {
            foreach (var folder in folders.Where(f => !string.IsNullOrWhiteSpace(f)))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch (Exception ex)
                {
                    AppLogger.Error(ex, "Cannot create folder " + folder);
                }
            }
        }

        /// <summary>
        /// Files and folders (with their contents); failures are only logged.
        /// </summary>
        public static void DeletePathes(IEnumerable<string> pathes)
        {
            foreach (var path in pathes)
            {
                try
                {
                    if (Directory.Exists(path))
                        Directory.Delete(path, true);
                    else if (File.Exists(path))
                        File.Delete(path);
                }
                catch (Exception ex)
                {
                    AppLogger.Error(ex, "Cannot delete " + path);
                }
            }
        }

        /// <summary>
        /// cmd commands that remove each path: rmdir for folders, del for files.
        /// </summary>
        public static IEnumerable<string> RmFiles(IEnumerable<string> pathes)
        {
            return pathes.Select(p => Directory.Exists(p) ? $"rmdir /s /q \"{p}\"" : $"del /f /q \"{p}\"").ToList();
        }

        /// <summary>
        /// One cmd line: with stopOnError a command runs only if the one before succeeded.
        /// </summary>
        public static string ToCmdString(IEnumerable<string> commands, bool stopOnError)
        {
            return string.Join(stopOnError ? " && " : " & ", commands);
        }
    }
}
