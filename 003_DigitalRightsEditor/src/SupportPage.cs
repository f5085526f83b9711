/*
 * Wizard step that edits the support contact and telephone of the DRM object. Show and IsGoNext
 * both pick the file info in file mode and the folder info otherwise, so they read and write the
 * same object through the shared DrmObject type.
 */
using System;
using System.Windows.Forms;
using DigitalRightsEditor.Core.Drm;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor
{
    public partial class SupportPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public SupportPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            DrmObject o;

            // Anything other than file mode uses the folder info.
            if (context.IsFileMode)
            {
                o = context.DrmFile.DrmFileInfo;
            }
            else
            {
                o = context.DrmFile.DrmFolderInfo;
            }

            txtSupportContact.Text = o.SupportContact;
            txtSupportTelephone.Text = o.SupportTelephone;
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            DrmObject o;

            if (context.IsFileMode)
            {
                o = context.DrmFile.DrmFileInfo;
            }
            else
            {
                o = context.DrmFile.DrmFolderInfo;
            }

            o.SupportContact = txtSupportContact.Text;
            o.SupportTelephone = txtSupportTelephone.Text;

            // Always allows moving on; empty fields are stored as typed.
            return true;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle
        {
            get { return Resources.PageTitle_Support; }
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
