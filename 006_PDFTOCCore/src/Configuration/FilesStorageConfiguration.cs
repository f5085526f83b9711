using System;

namespace PDFTOCCore.Configuration
{
    public class FilesStorageConfiguration
    {
        /// <summary>
        /// The core will watch the files in local or remote directory. 
        /// Could be local or UNC
        /// </summary>
        public string LocalRootFolder { get; set; }

        /// <summary>
        /// Alternate path
        /// </summary>
        public string RemoteRootFolder { get; set; }

        /// <summary>
        /// Used for remote access to shared resource
        /// </summary>
        public string SMBDomainName { get; set; }
        /// <summary>
        /// Used for remote access to shared resource
        /// </summary>
        public string SMBUserName { get; set; }
        /// <summary>
        /// Used for remote access to shared resource
        /// </summary>
        public string SMBPassword { get; set; }

        /// <summary>
        /// Host part of RemoteRootFolder, which must be an absolute URI or UNC path or the getter
        /// throws.
        /// </summary>
        public string RemoteServer
        {
            get
            {
                if (!string.IsNullOrEmpty(RemoteRootFolder))
                {
                var uri = new Uri(RemoteRootFolder);
                    return uri.Host;
                }

                return null;
            }
        }
        /// <summary>
        /// Remote access needs all five settings set; any one empty turns it off.
        /// </summary>
        public bool IsRemoteEnabled
        {
            get
            {
                return !string.IsNullOrEmpty(LocalRootFolder) && !string.IsNullOrEmpty(RemoteRootFolder) &&
                       !string.IsNullOrEmpty(SMBDomainName) && !string.IsNullOrEmpty(SMBUserName) &&
                       !string.IsNullOrEmpty(SMBPassword);
            }
        }
    }
}
