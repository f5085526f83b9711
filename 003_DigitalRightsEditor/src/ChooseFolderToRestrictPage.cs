/*
 * Wizard page where the user picks the folder to restrict, by typing a path or browsing for one.
 * It shows the folder's file count and sizes through GeneralFolderInfoPage.ShowFolderStatistics.
 * On Next it checks the folder and writes the path, folder name, publication flag and last-write
 * time into the shared context's DrmFolderInfo. The figures refresh when the text box loses focus
 * or a folder is picked in the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Picks the folder to restrict, for a folder or a publication DRM. It starts at the folder
    /// given on the command line.
    /// </summary>
    public partial class ChooseFolderToRestrictPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public ChooseFolderToRestrictPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // Fallback order: a path already in the context (for example when coming back from a
            // later page), then the application's initial folder, then empty, so the text box
            // never gets null.
            txtFolder.Text = context.InputObjectPath ?? ApplicationFactory.Instance.InitialFolder ?? string.Empty;
            UpdateFolderInfo();
        }

        /// <summary>
        /// The DRM is saved as FolderName.drm, so the folder's name is stored here.
        /// </summary>
        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // Trailing separators are stripped so that Path.GetFileName below yields the folder's
            // own name: "C:\Data\Books\" becomes "C:\Data\Books", giving "Books" rather than an
            // empty string.
            string path = txtFolder.Text.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // A folder with no files anywhere in its tree is rejected just like a missing one. Any
            // stops at the first file found, so a large tree is not walked in full.
            if (!Directory.Exists(path) || !Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories).Any())
            {
                Utilities.Error(Resources.Message_NoValidFolderSelected);
                return false;
            }

            context.InputObjectPath = path;
            context.DrmFile.DrmFolderInfo.FolderName = Path.GetFileName(path);
            // Mode is a flag set, so the publication flag is true whenever the RestrictPublication
            // bit is present, whatever other bits are set.
            context.DrmFile.DrmFolderInfo.IsPublication = context.Mode.HasFlag(DrmWizardMode.RestrictPublication);
            context.DrmFile.DrmFolderInfo.DateModification = Directory.GetLastWriteTime(path);
            return true;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle
        {
            get { return null; }
        }

        public string StepDescription
        {
            get { return string.Empty; }
        }

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }

        private void UpdateFolderInfo()
        {
            // The labels are blanked first, so an invalid or empty path leaves them empty instead
            // of still showing the previous folder's figures.
            lblFilesCount.Text = lblFilesSizes.Text = string.Empty;
            string path = txtFolder.Text.Trim();
            if (path.Length > 0 && Directory.Exists(path))
            {
                GeneralFolderInfoPage.ShowFolderStatistics(path, lblFilesCount, lblFilesSizes);
            }
        }

        private void txtFolder_Leave(object sender, EventArgs e)
        {
            UpdateFolderInfo();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at whatever path is typed, and a confirmed choice refreshes the
            // figures straight away.
            folderBrowserDialog.SelectedPath = txtFolder.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtFolder.Text = folderBrowserDialog.SelectedPath;
                UpdateFolderInfo();
            }
        }
    }
}
