namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Reads, saves and creates DrmFile rights descriptors. The same DrmFile type serves both
    /// single files and folders, and the create method that is called decides which one a new
    /// descriptor is.
    /// </summary>
    public interface IDrmFileManager
    {
        /// <summary>
        /// Opens a file containing DRM descriptor.
        /// </summary>
        /// <param name="filePath">The path to file which is to be read.</param>
        /// <returns>An instance of <see cref="DrmFile"/> representing the file authorization.</returns>
        DrmFile ReadDrmFile(string filePath);

        /// <summary>
        /// Saves the current state of the drm descriptor to a file.
        /// </summary>
        /// <param name="drmFile">The <see cref="DrmFile"/> value to save.</param>
        /// <param name="filePath">Path of the file to be stored.</param>
        void SaveDrmFile(DrmFile drmFile, string filePath);

        /// <summary>
        /// Creates a blank <see cref="DrmFile"/> instance.
        /// </summary>
        /// <returns>A new instance of <see cref="DrmFile"/> which is a valid authorization.</returns>
        DrmFile CreateFileDrm();

        /// <summary>
        /// Creates a folder <see cref="DrmFile"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="DrmFile"/> which is a valid authorization.</returns>
        DrmFile CreateFolderDrm();
    }
}
