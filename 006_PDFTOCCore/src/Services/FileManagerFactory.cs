/*
 * Chooses the IFileManager implementation from the storage configuration, returning a new
 * RemoteFileManager built with the share credentials when remote storage is enabled and a new
 * LocalFileManager otherwise.
 */
using PDFTOCCore.Configuration;

namespace PDFTOCCore.Services
{
    public class FileManagerFactory
    {
        public static IFileManager GetFileManager(FilesStorageConfiguration config)
        {
            if (config.IsRemoteEnabled)
            {
                return new RemoteFileManager(config.RemoteServer, config.SMBDomainName, config.SMBUserName, config.SMBPassword);
            }

            return new LocalFileManager();
        }
    }
}
