using System;
using System.Xml.Serialization;

namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Represents a DRM file.
    /// </summary>
    [Serializable]
    public class DrmFile
    {
        /// <summary>
        /// Gets or sets the DRM file version.
        /// </summary>
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Gets or sets information about the folder.
        /// </summary>
        /// <value>
        /// The folder info.
        /// </value>
        public DrmFolderInfo DrmFolderInfo
        {
            get { return drmFolderInfo; }
            set { drmFolderInfo = value; }
        }

        /// <summary>
        /// Gets or sets information about the file.
        /// </summary>
        /// <value>
        /// The file info.
        /// </value>
        public DrmFileInfo DrmFileInfo
        {
            get { return drmFileInfo; }
            set { drmFileInfo = value; }
        }

        /// <summary>
        /// Gets or sets the DRM permissions.
        /// </summary>
        public DrmPermissions DrmPermissions
        {
            get { return drmPermissions; }
            set { drmPermissions = value; }
        }

        #region private fields

        /// <summary>
        /// The factory methods set the version to 1; a deserialised file keeps whatever value it
        /// held.
        /// </summary>
        private int version;
        private DrmFolderInfo drmFolderInfo;
        private DrmFileInfo drmFileInfo;
        private DrmPermissions drmPermissions;

        #endregion

        #region private const

        /// <summary>
        /// The actual DRM file version.
        /// </summary>
        private const int ActualVersion = 1;

        #endregion

        #region public methods

        /// <summary>
        /// Creates an instance of <see cref="DrmFile"/> suitable for use as a file DRM.
        /// </summary>
        /// <returns>
        /// The result instance.
        /// </returns>
        public static DrmFile CreateFileInfo()
        {
            // A file DRM gets DrmFileInfo only. DrmFolderInfo stays null, and that null is how
            // later code tells a file DRM from a folder DRM.
            return new DrmFile
            {
                Version = ActualVersion,
                DrmPermissions = new DrmPermissions(),
                DrmFileInfo = new DrmFileInfo(),
            };
        }

        /// <summary>
        /// Creates an instance of <see cref="DrmFile"/> suitable for use as a folder DRM.
        /// </summary>
        /// <returns>
        /// The result instance.
        /// </returns>
        public static DrmFile CreateFolderInfo()
        {
            // A folder DRM gets DrmFolderInfo only; DrmFileInfo stays null.
            return new DrmFile
            {
                Version = ActualVersion,
                DrmPermissions = new DrmPermissions(),
                DrmFolderInfo = new DrmFolderInfo(),
            };
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Copies template values into whichever info part this instance has. If the template is of
        /// the other kind, its info part is used instead, since both derive from DrmObject.
        /// Permissions are copied only when both sides have them. templateDrm must not be null.
        /// </summary>
        internal void ApplyTemplate(DrmFile templateDrm)
        {
            if (DrmFileInfo != null)
            {
                DrmFileInfo.ApplyTemplate(templateDrm.DrmFileInfo ?? (DrmObject)templateDrm.DrmFolderInfo);
            }
            else if (DrmFolderInfo != null)
            {
                DrmFolderInfo.ApplyTemplate(templateDrm.DrmFolderInfo ?? (DrmObject)templateDrm.DrmFileInfo);
            }

            if ((DrmPermissions != null) && (templateDrm.DrmPermissions != null))
            {
                DrmPermissions.ApplyTemplate(templateDrm.DrmPermissions);
            }
        }

        #endregion
    }
}
