using System;
using System.Xml.Serialization;

namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Represents the file info part of the DRM file.
    /// </summary>
    [Serializable]
    public class DrmFileInfo : DrmObject
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Gets or sets the CRC32 checksum.
        /// </summary>
        public uint Crc32Checksum
        {
            get { return crc32Checksum; }
            set { crc32Checksum = value; }
        }

        #region Private Fields

        /// <summary>
        /// The checksum is stored as given; nothing in this class computes or checks it.
        /// </summary>
        private string fileName;
        private uint crc32Checksum;

        #endregion
    }
}
