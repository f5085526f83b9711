/*
 * Puts file listing, deletion, copying, existence checks and last-write-time lookups behind an
 * interface so file access can be replaced.
 */
using System;
using System.IO;

namespace PDFTOCCore.Services {
    public interface IFileManager {
        string[] GetFiles(string folderPath, string searchPattern, SearchOption searchOption);
        void DeleteFile(string path);
        void CopyFile(string sourcePath, string destinationPath);
        bool FileExists(string path);
        DateTime GetLastWriteTime(string path);
    }
}
