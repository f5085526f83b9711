/*
 * Wizard step that edits the description and legal text of the DRM object, plus the flag that
 * forces the legal text to show every time. Show copies the values from the context into the
 * controls and IsGoNext writes them back, using the file info in file mode and the folder info
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    public partial class DescriptionAndLegalPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public DescriptionAndLegalPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // The same two text boxes serve both modes, so IsGoNext must take the same branch for
            // the edits to land on the object they were read from.
            if (context.IsFileMode)
            {
                txtDescription.Text = context.DrmFile.DrmFileInfo.Description;
                txtLegal.Text = context.DrmFile.DrmFileInfo.LegalText;
            }
            else
            {
                txtDescription.Text = context.DrmFile.DrmFolderInfo.Description;
                txtLegal.Text = context.DrmFile.DrmFolderInfo.LegalText;
            }

            chkShowDescription.Checked = context.DrmFile.DrmPermissions.ForceShowLegalEveryTime;
        }

        /// <summary>
        /// Never blocks navigation: any text, including empty text, is accepted.
        /// </summary>
        public bool IsGoNext(DrmSystemWizardContext context)
        {
            if (context.IsFileMode)
            {
                context.DrmFile.DrmFileInfo.Description = txtDescription.Text;
                context.DrmFile.DrmFileInfo.LegalText = txtLegal.Text;
            }
            else
            {
                context.DrmFile.DrmFolderInfo.Description = txtDescription.Text;
                context.DrmFile.DrmFolderInfo.LegalText = txtLegal.Text;
            }

            context.DrmFile.DrmPermissions.ForceShowLegalEveryTime = chkShowDescription.Checked;

            return true;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle
        {
            get { return Properties.Resources.PageTitle_DescriptionAndLegal; }
        }

        public string StepDescription
        {
            get { return String.Empty; }
        }

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }
    }
}
