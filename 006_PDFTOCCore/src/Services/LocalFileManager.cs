/*
 * Implements IFileManager by passing each call straight to the System.IO File and Directory
 * methods, with no locking, retries or credential handling, so every exception those methods raise
 * reaches the caller unchanged.
 */
using System;
using System.IO;


namespace PDFTOCCore.Services
{
    public class LocalFileManager : IFileManager
    {
        public string[] GetFiles(string folderPath, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(folderPath, searchPattern, searchOption);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void CopyFile(string source, string destination)
        {
            // File.Copy without the overwrite flag throws when the destination file already
            // exists.
            File.Copy(source, destination);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public DateTime GetLastWriteTime(string path)
        {
            return File.GetLastWriteTime(path);
        }
    }
}
