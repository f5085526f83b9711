using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor
{
    /// <summary>
    /// The folder twin of GeneralFileInfoPage. In edit mode the folder itself need not be here.
    /// </summary>
    public partial class GeneralFolderInfoPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public GeneralFolderInfoPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // The name comes from DrmFolderInfo, not from the path, so it still shows when the
            // input path is null or gone.
            txtFolder.Text = context.DrmFile.DrmFolderInfo.FolderName;
            lblFilesCount.Text = lblFilesSizes.Text = string.Empty;
            // A null or missing path leaves the statistics labels blank instead of failing.
            if (context.InputObjectPath != null && Directory.Exists(context.InputObjectPath))
            {
                ShowFolderStatistics(context.InputObjectPath, lblFilesCount, lblFilesSizes);
            }

            txtOwner.Text = context.DrmFile.DrmFolderInfo.Owner;
            txtCopyright.Text = context.DrmFile.DrmFolderInfo.Copyright;
            txtAuthor.Text = context.DrmFile.DrmFolderInfo.Author;
            txtRevision.Text = context.DrmFile.DrmFolderInfo.Revision;
            txtMissionPlan.Text = context.DrmFile.DrmFolderInfo.MissionPlan;
            txtPartNumber.Text = context.DrmFile.DrmFolderInfo.PartNumber;
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // Values are stored exactly as typed, including empty strings; nothing is checked
            // here.
            context.DrmFile.DrmFolderInfo.Owner = txtOwner.Text;
            context.DrmFile.DrmFolderInfo.Copyright = txtCopyright.Text;
            context.DrmFile.DrmFolderInfo.Author = txtAuthor.Text;
            context.DrmFile.DrmFolderInfo.Revision = txtRevision.Text;
            context.DrmFile.DrmFolderInfo.MissionPlan = txtMissionPlan.Text;
            context.DrmFile.DrmFolderInfo.PartNumber = txtPartNumber.Text;
            return true;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        /// <summary>
        /// WizardContainer reads this title from the hosted control, so it shows even when the page
        /// is reached through an adapter.
        /// </summary>
        public string StepTitle => Resources.PageTitle_General;

        public string StepDescription => string.Empty;

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }

        /// <summary>
        /// Counts the files under the folder; the protected ones are the encrypted "*.aes" files.
        /// </summary>
        internal static void ShowFolderStatistics(string folder, Label filesCount, Label filesSizes)
        {
            FileInfo[] files;
            try
            {
                // The whole tree is read up front. An IO or access error anywhere in it drops the
                // statistics, and the labels stay as the caller left them; both callers blank them
                // first.
                files = new DirectoryInfo(folder).GetFiles("*", SearchOption.AllDirectories);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return;
            }
            // Sizes are in bytes. For example, with files of 100 and 40 bytes where the second is
            // "x.AES", the total is 140, protected is 40 and the rest is 100. The extension match
            // ignores case.
            long total = files.Sum(f => f.Length);
            long protectedSize = files.Where(f => ".aes".Equals(f.Extension, StringComparison.OrdinalIgnoreCase)).Sum(f => f.Length);
            filesCount.Text = String.Format(Resources.Format_FolderFilesCount, files.Length);
            filesSizes.Text = String.Format(Resources.Format_FolderFilesSizes, total, protectedSize, total - protectedSize);
        }
    }
}
