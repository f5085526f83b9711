/*
 * Wizard page for choosing an existing .drm file to edit. Show pre-fills the box from
 * context.InputObjectPath. IsGoNext checks the path and reads the file through the DrmFileManager.
 * On success it writes the parsed DrmFile, the wizard mode and the path without its extension into
 * the context, then retitles the top-level window. A read that throws is logged and reported as a
 * corrupted file, and the page does not advance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DigitalRightsEditor.Core.Drm;
using DigitalRightsEditor.Properties;
using NLog;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Picks an existing .drm to edit and reads it. The object path becomes the .drm path without
    /// ".drm", where the save writes the .drm (and, for a file, the .aes) back.
    /// </summary>
    public partial class ChooseDrmFilePage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public ChooseDrmFilePage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // Null becomes empty, and an empty path stays empty instead of turning into ".drm";
            // for example, "C:\doc.pdf" shows as "C:\doc.pdf.drm", while "C:\a.DRM" is left
            // unchanged.
            string path = context.InputObjectPath ?? string.Empty;
            txtDrmFile.Text = path.Length == 0 || path.EndsWith(".drm", StringComparison.OrdinalIgnoreCase) ? path : path + ".drm";
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            string path = txtDrmFile.Text.Trim();
            // The extension check ignores case, so "A.DRM" passes; a missing file is rejected
            // before any read.
            if (!".drm".Equals(Path.GetExtension(path), StringComparison.OrdinalIgnoreCase) || !File.Exists(path))
            {
                Utilities.Error(Resources.Message_NoValidDrmFileSelected);
                return false;
            }

            DrmFile drmFile = null;
            try
            {
                drmFile = ApplicationFactory.Instance.DrmFileManager.ReadDrmFile(path);
            }
            catch (Exception e)
            {
                logger.Error(e, path);
            }
            // A null result (the read threw), missing permissions, or having neither file nor
            // folder info all count as corrupted.
            if (drmFile?.DrmPermissions == null || (drmFile.DrmFileInfo == null && drmFile.DrmFolderInfo == null))
            {
                Utilities.Error(Resources.Message_DrmFileCorrupted);
                return false;
            }

            context.DrmFile = drmFile;
            // EditDrm is combined with one restriction flag: file info wins; otherwise
            // IsPublication true gives publication, and false or null gives folder.
            context.Mode = DrmWizardMode.EditDrm | (drmFile.DrmFileInfo != null ? DrmWizardMode.RestrictFile
                : drmFile.DrmFolderInfo.IsPublication == true ? DrmWizardMode.RestrictPublication : DrmWizardMode.RestrictFolder);
            // Drops the four-character extension, so "C:\x\report.pdf.drm" becomes
            // "C:\x\report.pdf".
            context.InputObjectPath = path.Substring(0, path.Length - ".drm".Length);
            TopLevelControl.Text = Resources.Caption_EditDrm;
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

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtDrmFile.Text = openFileDialog.FileName;
            }
        }
    }
}
