/*
 * Wizard page where the user picks what to do: protect a file, restrict a folder, restrict a
 * publication, or edit existing rights. Show sets the radio buttons from the shared context's
 * mode. IsGoNext turns the chosen button into a mode, a new DRM object and a window caption, all
 * written back to the same context. Going back from this page is refused.
 */
using DigitalRightsEditor.Core;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    public partial class InitialPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public InitialPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // Clearing the path makes IsGoNext take the radio-button branch, unless something sets
            // the path again after Show.
            context.InputObjectPath = null;
            // An Undefined mode falls back to protecting a file. The four assignments run in
            // order, and the buttons share a group box, so a later button set to true unchecks any
            // earlier one.
            rbProtectAFile.Checked = context.IsFileMode || context.Mode == DrmWizardMode.Undefined;
            rbRestrictAccessToFolder.Checked = context.IsFolderMode && context.Mode == DrmWizardMode.RestrictFolder;
            rbRestrictPublication.Checked = context.Mode == DrmWizardMode.RestrictPublication;
            rbEditExisting.Checked = context.IsEditDrmMode;
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // With a path already chosen, the current mode is kept and only checked for being
            // defined.
            if (context.InputObjectPath != null)
            {
                return context.Mode != DrmWizardMode.Undefined;
            }
            if (rbProtectAFile.Checked)
            {
                // Each choice replaces context.DrmFile with a fresh object, so passing this page
                // again discards settings made on later pages.
                context.DrmFile = ApplicationFactory.Instance.DrmFileManager.CreateFileDrm();
                context.Mode = DrmWizardMode.RestrictFile;
                TopLevelControl.Text = Properties.Resources.Caption_ProtectionForFile;
            }
            else if (rbRestrictAccessToFolder.Checked)
            {
                context.DrmFile = ApplicationFactory.Instance.DrmFileManager.CreateFolderDrm();
                context.Mode = DrmWizardMode.RestrictFolder;
                TopLevelControl.Text = Properties.Resources.Caption_ProtectionForFolder;
            }
            else if (rbRestrictPublication.Checked)
            {
                // Publication mode uses the same folder DRM object as folder mode and differs only
                // in the mode value.
                context.DrmFile = ApplicationFactory.Instance.DrmFileManager.CreateFolderDrm();
                context.Mode = DrmWizardMode.RestrictPublication;
                TopLevelControl.Text = Properties.Resources.Caption_ProtectionForPublication;
            }
            else if (rbEditExisting.Checked)
            {
                // Edit mode starts with no DRM object.
                context.DrmFile = null;
                context.Mode = DrmWizardMode.EditDrm;
                TopLevelControl.Text = Properties.Resources.Caption_EditDrm;
            }
            
            // If no button is checked, the mode keeps whatever value it had, and an Undefined mode
            // blocks moving on.
            return context.Mode != DrmWizardMode.Undefined;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return false;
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
    }
}
