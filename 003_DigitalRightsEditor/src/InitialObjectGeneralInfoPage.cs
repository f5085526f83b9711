/*
 * Wizard page adapter that hands page calls to either the file info page or the folder info page
 * given to its constructor. The page is picked from the context's mode.
 */
using System;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Delegates to the file or the folder general-info page, chosen by the context mode.
    /// </summary>
    public class InitialObjectGeneralInfoPage : WizardPageAdapter<DrmSystemWizardContext>
    {
        private IWizardPage<DrmSystemWizardContext> fileInfoPage;
        private IWizardPage<DrmSystemWizardContext> folderInfoPage;

        public InitialObjectGeneralInfoPage(IWizardPage<DrmSystemWizardContext> fileInfoPage,
            IWizardPage<DrmSystemWizardContext> folderInfoPage)
        {
            this.fileInfoPage = fileInfoPage;
            this.folderInfoPage = folderInfoPage;
        }

        protected override IWizardPage<DrmSystemWizardContext> GetAdaptedPage(DrmSystemWizardContext context)
        {
            // File mode is tested first, so the file page wins if both modes are true. If neither
            // is true, the call throws.
            if (context.IsFileMode)
            {
                return fileInfoPage;
            }

            if (context.IsFolderMode)
            {
                return folderInfoPage;
            }

            throw new InvalidOperationException();
        }
    }
}
