/*
 * Holds the application's shared services in one static instance, built once when the type is
 * first used: a CRC-32 calculator, one AES transformer, the DRM file manager and the
 * table-of-contents extractor. The DRM manager is chosen from user settings during construction.
 * The initial folder and file are plain slots that Program fills from the command line before the
 * wizard reads them.
 */
using DigitalRightsEditor.Core.Cryptography;
using DigitalRightsEditor.Core.Drm;
using PDFTOCCore.Services;

namespace DigitalRightsEditor
{
    public class ApplicationFactory
    {
        /// <summary>
        /// Created when the type is first used, so the settings below are read once and later
        /// settings changes do not rebuild these services.
        /// </summary>
        private static ApplicationFactory instance = new ApplicationFactory();
        public static ApplicationFactory Instance => instance;

        private string initialFolder;
        private string initialFile;

        private readonly Crc32Calculator crc32Calculator;
        private readonly ICryptoTransformer mediaFileCryptoTransformer;
        private readonly IDrmFileManager drmFileManager;
        private readonly TOCExtractorService tocExtractorService;

        protected ApplicationFactory()
        {
            crc32Calculator = new Crc32Calculator();
            mediaFileCryptoTransformer = new AesCryptoTransformer(256);

            // An empty LastSettingsDrm setting leaves defaultSettings null; otherwise the stored
            // path is resolved against the executable's location and passed to both managers.
            var defaultSettings = !string.IsNullOrEmpty(Properties.Settings.Default.LastSettingsDrm)
                ? Core.Utilities.GetExeRelativePath(Properties.Settings.Default.LastSettingsDrm)
                : null;
            var innerDrmFileManager = new DrmFileManager(defaultSettings);
            // With EncryptDrm on, the plain manager is wrapped together with the same AES
            // transformer used for media files and the DrmPassword setting; otherwise the plain
            // manager is used directly.
            if (Properties.Settings.Default.EncryptDrm)
            {
                this.drmFileManager = new EncryptingDrmFileManager(
                    mediaFileCryptoTransformer,
                    Properties.Settings.Default.DrmPassword,
                    innerDrmFileManager,
                    defaultSettings);
            }
            else
            {
                drmFileManager = innerDrmFileManager;
            }

            tocExtractorService = new TOCExtractorService(Properties.Settings.Default.TOCExtension, 1000);
        }

        public string InitialFolder
        {
            get => initialFolder;
            set => initialFolder = value;
        }

        public ICryptoTransformer MediaFileCryptoTransformer => mediaFileCryptoTransformer;
        public Crc32Calculator Crc32Calculator => crc32Calculator;
        public IDrmFileManager DrmFileManager => drmFileManager;

        public TOCExtractorService TocExtractorService => tocExtractorService;

        public string InitialFile
        {
            get => initialFile;
            set => initialFile = value;
        }
    }

    public class FileAssociation
    { public string Extension { get; set; }
        public string ProgId { get; set; }
        public string FileTypeDescription { get; set; }
        public string ExecutableFilePath { get; set; }
    }
}
