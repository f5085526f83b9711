using System;
using System.Xml.Serialization;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Folder information.
    /// </summary>
    [Serializable]
    public class DrmFolderInfo : DrmObject
    {
        /// <summary>
        /// Gets or sets the name of the folder.
        /// </summary>
        /// <value>
        /// The name of the folder.
        /// </value>
        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether folder contents is or isn't a publication.
        /// </summary>
        /// <value>
        /// A nullable Boolean value indicating whether folder contents is or
        /// isn't a publication.
        /// </value>
        public bool? IsPublication { get; set; }

        #region Private Fields

        /// <summary>
        /// Only the folder name lives here. IsPublication is nullable so "not set" stays distinct
        /// from false. Neither value is copied by DrmObject.ApplyTemplate.
        /// </summary>
        private string folderName;

        #endregion
    }
}
