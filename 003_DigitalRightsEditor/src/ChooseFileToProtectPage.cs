/*
 * Wizard page for picking the file a new DRM will protect. Any change to the path box refreshes
 * the name, size and modification labels, including Show's pre-fill and a Browse result. IsGoNext
 * accepts only an existing file. It then copies the file's name, CRC-32 and last write time into
 * context.DrmFile.DrmFileInfo, which must already exist when this page advances.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Picks the file to protect and fills the new file DRM the way DrmSystemWizardController.CreateDrm
    /// does for a file given on the command line.
    /// </summary>
    public partial class ChooseFileToProtectPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public ChooseFileToProtectPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            txtFile.Text = context.InputObjectPath ?? string.Empty;
            UpdateFileInfo();
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // The trimmed path is the one stored and hashed, so spaces around the typed text do
            // not matter.
            string path = txtFile.Text.Trim();
            if (!File.Exists(path))
            {
                Utilities.Error(Resources.Message_NoValidFileSelected);
                return false;
            }

            context.InputObjectPath = path;
            context.DrmFile.DrmFileInfo.FileName = Path.GetFileName(path);
            // The checksum and time are taken when the user leaves the page, so they describe the
            // file as it is at that moment.
            context.DrmFile.DrmFileInfo.Crc32Checksum = ApplicationFactory.Instance.Crc32Calculator.ComputeCrc32(path);
            context.DrmFile.DrmFileInfo.DateModification = File.GetLastWriteTime(path);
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

        private void UpdateFileInfo()
        {
            string path = txtFile.Text.Trim();
            // Empty text skips File.Exists; a missing file or a folder path clears all three
            // labels.
            bool exists = path.Length > 0 && File.Exists(path);
            lblFileName.Text = exists ? String.Format(Resources.Format_FileName, Path.GetFileName(path)) : string.Empty;
            // FileInfo.Length is a byte count; the resource format decides how it is shown.
            lblFileSize.Text = exists ? String.Format(Resources.Format_FileSize, new FileInfo(path).Length) : string.Empty;
            lblFileModified.Text = exists ? String.Format(Resources.Format_FileModified, File.GetLastWriteTime(path)) : string.Empty;
        }

        private void txtFile_TextChanged(object sender, EventArgs e)
        {
            UpdateFileInfo();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = openFileDialog.FileName;
            }
        }
    }
}
