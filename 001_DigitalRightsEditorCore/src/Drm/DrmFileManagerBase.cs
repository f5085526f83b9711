using System;
using System.IO;
using NLog;
using DigitalRightsEditor.Core.Properties;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Base class for DRM file manager.
    /// </summary>
    public abstract class DrmFileManagerBase : IDrmFileManager
    {
        #region Private Members

        private static Logger logger = LogManager.GetCurrentClassLogger();
        private string templateDrmPath;
        private DrmFile templateDrm;

        #endregion

        #region Public Members

        /// <summary>
        /// Gets the actual DRM File version.
        /// </summary>
        /// <value>The actual DRM File version.</value>
        public virtual int ActualDrmFileVersion => 1;

        #region Template DRM property

        /// <summary>
        /// The template is loaded on first access. A read failure is only logged, and the result is
        /// treated as no template. The field stays null, so the read is tried again on the next
        /// access.
        /// </summary>
        private DrmFile TemplateDrm
        {
            get
            {
                if (templateDrm == null && templateDrmPath != null)
                {
                    try
                    {
                        templateDrm = ReadDrmFile(templateDrmPath);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex, Resources.ErrorReadingDrmTemplate);
                    }
                }

                return templateDrm;
            }

            set => templateDrm = value;
        }

        #endregion

        #region read and save methods

        /// <summary>
        /// Reads the drm file from the specified path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>An instance of <see cref="DrmFile" />.</returns>
        /// <exception cref="System.ArgumentNullException">filePath</exception>
        public DrmFile ReadDrmFile(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            using (Stream fileStream = File.OpenRead(filePath))
            {
                return ReadDrmFile(fileStream);
            }
        }

        /// <summary>
        /// Saves the specified drm file to the specified path.
        /// </summary>
        /// <param name="drmFile">The drm file.</param>
        /// <param name="filePath">The file path.</param>
        /// <exception cref="System.ArgumentNullException">
        /// drmFile
        /// or
        /// filePath
        /// </exception>
        public void SaveDrmFile(DrmFile drmFile, string filePath)
        {
            // One of DrmFileInfo or DrmFolderInfo must be set; the folder branch dereferences
            // DrmFolderInfo without a check.
            if (drmFile == null) throw new ArgumentNullException("drmFile");
            if (filePath == null) throw new ArgumentNullException("filePath");

            // Always change the date modification when the file is saved
            if (drmFile.DrmFileInfo != null)
            {
                // The stamp is local time and overwrites any value copied from a template.
                drmFile.DrmFileInfo.DateModification = DateTime.Now;
            }
            else
            {
                drmFile.DrmFolderInfo.DateModification = DateTime.Now;
            }

            // FileMode.CreateNew throws if the file already exists, so an existing DRM file must
            // be removed before saving over it.
            using (Stream fileStream = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
            {
                SaveDrmFile(drmFile, fileStream);
                // When a template path is configured, every saved DRM becomes the new template.
                if (templateDrmPath != null)
                {
                    SaveDrmTemplate(drmFile, templateDrmPath);
                }
            }

            // This runs after the stream is closed so the file's last write time equals the stored
            // DateModification; closing the stream would otherwise set its own time.
            File.SetLastWriteTime(filePath,
                drmFile.DrmFileInfo != null
                    ? drmFile.DrmFileInfo.DateModification
                    : drmFile.DrmFolderInfo.DateModification);
        }

        /// <summary>
        /// Creates a new file DRM.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="DrmFile" />.
        /// </returns>
        public DrmFile CreateFileDrm()
        {
            DrmFile result = DrmFile.CreateFileInfo();
            if (TemplateDrm != null)
            {
                result.ApplyTemplate(TemplateDrm);
            }

            return result;
        }

        /// <summary>
        /// Creates a new folder DRM.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="DrmFile" />.
        /// </returns>
        public DrmFile CreateFolderDrm()
        {
            DrmFile result = DrmFile.CreateFolderInfo();
            if (TemplateDrm != null)
            {
                result.ApplyTemplate(TemplateDrm);
            }

            return result;
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DrmFileManagerBase" /> class.
        /// </summary>
        /// <param name="templateDrmPath">The template DRM path.</param>
        protected DrmFileManagerBase(string templateDrmPath)
        {
            // A null path means no template is used.
            this.templateDrmPath = templateDrmPath;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Reads the DRM file from the specified input stream.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <returns>An instance of <see cref="DrmFile" />.</returns>
        internal abstract DrmFile ReadDrmFile(Stream inputStream);

        /// <summary>
        /// Saves the drm file to the specified output stream.
        /// </summary>
        /// <param name="drmFile">The drm file.</param>
        /// <param name="outputStream">The output stream.</param>
        internal abstract void SaveDrmFile(DrmFile drmFile, Stream outputStream);

        #endregion

        #region Private Methods

        /// <summary>
        /// The cached template is replaced even if writing it fails. Failures are logged, not
        /// thrown, so the main save still succeeds. The old file is deleted first because the
        /// stream is opened with CreateNew.
        /// </summary>
        private void SaveDrmTemplate(DrmFile drmFile, string filePath)
        {
            TemplateDrm = drmFile;
            try
            {
                if (File.Exists(templateDrmPath))
                {
                    File.Delete(templateDrmPath);
                }

                using (Stream fileStream = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
                {
                    SaveDrmFile(TemplateDrm, fileStream);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, Resources.ErrorWritingDrmTemplate);
            }
        }

        #endregion
    }
}
