/*
 * Wizard step that stands in for one of three injected pages, chosen from the context's mode each
 * time GetAdaptedPage is called.
 */
using System;

namespace DigitalRightsEditor
{
    public class OpenInitialObjectPage : WizardPageAdapter<DrmSystemWizardContext>, IWizardPage<DrmSystemWizardContext>
    {
        private IWizardPage<DrmSystemWizardContext> openFilePage;
        private IWizardPage<DrmSystemWizardContext> openFolderPage;
        private IWizardPage<DrmSystemWizardContext> openDrmFilePage;

        public OpenInitialObjectPage(IWizardPage<DrmSystemWizardContext> openFilePage,
            IWizardPage<DrmSystemWizardContext> openFolderPage,
            IWizardPage<DrmSystemWizardContext> openDrmFilePage)
        {
            this.openFilePage = openFilePage;
            this.openFolderPage = openFolderPage;
            this.openDrmFilePage = openDrmFilePage;
        }

        /// <summary>
        /// Edit mode is checked first, so it wins even when file or folder mode is also set; a
        /// context in none of the three modes throws InvalidOperationException.
        /// </summary>
        protected override IWizardPage<DrmSystemWizardContext> GetAdaptedPage(DrmSystemWizardContext context)
        {
            if (context.IsEditDrmMode) {
                return openDrmFilePage;
            }

            if (context.IsFileMode)
            {
                return openFilePage;
            }

            if (context.IsFolderMode)
            {
                return openFolderPage;
            }

            throw new InvalidOperationException();
        }
    }
}
