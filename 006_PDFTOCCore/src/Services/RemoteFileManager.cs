/*
 * Implements IFileManager for files on a remote share by running each System.IO call inside a
 * disposable scope from NetworkShareService.Access built with the stored computer, domain, user
 * and password. Every method takes the same instance lock first, so on one instance only one
 * operation and one access scope are open at a time, and the scope is disposed as soon as that
 * operation returns or throws.
 */
using System;
using System.IO;

namespace PDFTOCCore.Services
{
    public class RemoteFileManager : IFileManager
    {
        private readonly string _remoteComputerName;
        private readonly string _domainName;
        private readonly string _userName;
        private readonly string _password;

        /// <summary>
        /// One lock shared by all five operations, so calls from several threads on the same
        /// instance run one after another rather than opening overlapping access scopes.
        /// </summary>
        private readonly object _lock = new object();

        public RemoteFileManager(string remoteComputerName, string domainName, string userName, string password)
        {
            this._remoteComputerName = remoteComputerName;
            this._domainName = domainName;
            this._userName = userName;
            this._password = password;
        }

        public string[] GetFiles(string folderPath, string searchPattern, SearchOption searchOption)
        {
            lock (this._lock)
            {
                // The using block disposes the access scope even when Directory.GetFiles throws,
                // and returning from inside it still disposes the scope before the lock is
                // released; the other methods follow the same order.
                using (NetworkShareService.Access(this._remoteComputerName, this._domainName, this._userName, this._password))
                {
                    return Directory.GetFiles(folderPath, searchPattern, searchOption);
                }
            }
        }

        public void DeleteFile(string path)
        {
            lock (this._lock)
            {
                using (NetworkShareService.Access(this._remoteComputerName, this._domainName, this._userName, this._password))
                {
                    File.Delete(path);
                }
            }
        }

        public void CopyFile(string source, string destination)
        {
            lock (this._lock)
            {
                using (NetworkShareService.Access(this._remoteComputerName, this._domainName, this._userName, this._password))
                {
                    File.Copy(source, destination);
                }
            }
        }

        public bool FileExists(string path)
        {
            lock (this._lock)
            {
                using (NetworkShareService.Access(this._remoteComputerName, this._domainName, this._userName, this._password))
                {
                    return File.Exists(path);
                }
            }
        }

        public DateTime GetLastWriteTime(string path)
        {
            lock (this._lock)
            {
                using (NetworkShareService.Access(this._remoteComputerName, this._domainName, this._userName, this._password))
                {
                    return File.GetLastWriteTime(path);
                }
            }
        }
    }

}
