using System;
using System.IO;
using System.Text;
using DigitalRightsEditor.Core.Cryptography;
using DigitalRightsEditor.Core.Properties;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// DRM file manager that can handle encrypted DRM files.
    /// </summary>
    public class EncryptingDrmFileManager : DrmFileManagerBase, IDrmFileManager
    {
        /// <summary>
        /// Wraps another manager. This class handles only the encryption layer and leaves XML
        /// reading and writing to drmFileManager.
        /// </summary>
        private readonly ICryptoTransformer cryptoTransformer;
        private readonly string drmFilePassword;
        private readonly DrmFileManagerBase drmFileManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptingDrmFileManager"/> class.
        /// </summary>
        /// <param name="cryptoTransformer">The crypto transformer.</param>
        /// <param name="drmFilePassword">The DRM file password.</param>
        /// <param name="drmFileManager">The DRM file manager used to open the actual DRM file.</param>
        public EncryptingDrmFileManager(ICryptoTransformer cryptoTransformer, string drmFilePassword, DrmFileManagerBase drmFileManager)
            : this(cryptoTransformer, drmFilePassword, drmFileManager, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptingDrmFileManager"/> class.
        /// </summary>
        /// <param name="cryptoTransformer">The crypto transformer.</param>
        /// <param name="drmFilePassword">The DRM file password.</param>
        /// <param name="drmFileManager">The DRM file manager used to open the actual DRM file.</param>
        /// <param name="templateDrmPath">The path to the template DRM.</param>
        public EncryptingDrmFileManager(ICryptoTransformer cryptoTransformer, string drmFilePassword, DrmFileManagerBase drmFileManager, string templateDrmPath)
            : base(templateDrmPath)
        {
            if (cryptoTransformer == null) throw new ArgumentNullException("cryptoTransformer");
            if (drmFileManager == null) throw new ArgumentNullException("drmFileManager");
            if (drmFilePassword == null) throw new ArgumentNullException("drmFilePassword");
            // An empty password is rejected here, as the transformer would reject it later anyway.
            if (drmFilePassword == string.Empty) throw new ArgumentException(Resources.ArgumentEmpty_Password, "drmFilePassword");

            this.cryptoTransformer = cryptoTransformer;
            this.drmFilePassword = drmFilePassword;
            this.drmFileManager = drmFileManager;
        }

        internal override DrmFile ReadDrmFile(Stream inputStream)
        {
            // Encrypted files are recognised by the "Salted__" prefix the AES transformer writes,
            // so both encrypted and plain XML DRM files can be read. inputStream must be seekable,
            // since it is rewound to 0 in either case.
            const string saltIndicator = "Salted__";
            byte[] saltAscii = new byte[saltIndicator.Length];
            inputStream.Read(saltAscii, 0, saltAscii.Length);
            inputStream.Seek(0, SeekOrigin.Begin);
            if (Encoding.ASCII.GetString(saltAscii) == saltIndicator)
            {
                // The whole file is decrypted into memory and rewound before parsing.
                using (Stream decrypted = new MemoryStream())
                {
                    cryptoTransformer.Decrypt(inputStream, decrypted, drmFilePassword);
                    decrypted.Seek(0, SeekOrigin.Begin);
                    return drmFileManager.ReadDrmFile(decrypted);
                }
            }
            
            return drmFileManager.ReadDrmFile(inputStream);
        }

        /// <summary>
        /// Output is always encrypted, even when the DRM was read from plain XML.
        /// </summary>
        internal override void SaveDrmFile(DrmFile drmFile, Stream outputStream)
        {
            // The XML is built in memory first because Encrypt copies from a readable stream
            // positioned at its start.
            Stream unencryptedStream = new MemoryStream();
            drmFileManager.SaveDrmFile(drmFile, unencryptedStream);
            unencryptedStream.Seek(0, SeekOrigin.Begin);
            cryptoTransformer.Encrypt(unencryptedStream, outputStream, drmFilePassword);
        }
    }
}
