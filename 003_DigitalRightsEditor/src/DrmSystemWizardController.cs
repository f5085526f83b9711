/*
 * Binds the generic wizard to DrmSystemWizardContext and adds two entry points that preset the
 * context, one to edit an existing DRM file and one to protect a new file, before jumping ahead.
 */
using System.Collections.Generic;
using System.IO;

namespace DigitalRightsEditor
{
    public class DrmSystemWizardController : CommonWizardController<DrmSystemWizardContext>
    {
        public DrmSystemWizardController(IWizard<DrmSystemWizardContext> wizard, IList<IWizardPage<DrmSystemWizardContext>> wizardPages) : base(wizard, wizardPages)
        {
        }

        protected override DrmSystemWizardContext CreateWizardContext()
        {
            return new DrmSystemWizardContext();
        }

        /// <summary>
        /// Leaves DrmFile null and jumps to page index 1. The jump goes through the base check, so
        /// the active page's IsGoNext can refuse it, and the result is ignored.
        /// </summary>
        public void OpenExistingDrm(string drmPath)
        {
            this.WizardContext.InputObjectPath = drmPath;
            this.WizardContext.Mode = DrmWizardMode.EditDrm;
            this.WizardContext.DrmFile = null;
            GoToPage(WizardPages[1]);
        }

        public void CreateDrm(string initialFilePath)
        {
            this.WizardContext.InputObjectPath = initialFilePath;
            this.WizardContext.Mode = DrmWizardMode.RestrictFile;
            // The new DRM record is filled from the file itself: its name, a CRC-32 over its
            // contents and its local last write time. The wizard then jumps to page index 2.
            this.WizardContext.DrmFile = ApplicationFactory.Instance.DrmFileManager.CreateFileDrm();
            this.WizardContext.DrmFile.DrmFileInfo.FileName = Path.GetFileName(initialFilePath);
            this.WizardContext.DrmFile.DrmFileInfo.Crc32Checksum = ApplicationFactory.Instance.Crc32Calculator.ComputeCrc32(initialFilePath);
            this.WizardContext.DrmFile.DrmFileInfo.DateModification = File.GetLastWriteTime(initialFilePath);
            GoToPage(WizardPages[2]);
        }
    }
}
