/*
 * Wizard page that shows read-only facts about the selected input file (name, size, checksum)
 * beside editable descriptive fields and a modification date and time, and copies the edits into
 * context.DrmFile.DrmFileInfo. Show fills the controls only when context.InputObjectPath names an
 * existing file; otherwise it reports an error and leaves the controls as they were. IsGoNext
 * writes the fields back and allows advancing only under that same condition.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NLog;

namespace DigitalRightsEditor
{
    public partial class GeneralFileInfoPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        private static Logger logger = NLog.LogManager.GetCurrentClassLogger();


        public GeneralFileInfoPage()
        {
            InitializeComponent();
        }


        public void Show(DrmSystemWizardContext context)
        {
            if (context.InputObjectPath != null && File.Exists(context.InputObjectPath))
            {
                txtOwner.Focus();

                // The name and size come from the file on disk, not from the DRM data.
                txtFile.Text = Path.GetFileName(context.InputObjectPath);
                var fileInfo = new FileInfo(context.InputObjectPath);
                txtSize.Text = Utilities.GetFileSizeString(fileInfo.Length);
                try
                {
                    // Both pickers get the same DateModification: one displays its date and the
                    // other its time. A value outside the pickers' allowed range throws, and the
                    // error is logged so that the remaining fields below are still filled.
                    dtpModificationDate.Value = context.DrmFile.DrmFileInfo.DateModification;
                    dtpModificationTime.Value = context.DrmFile.DrmFileInfo.DateModification;
                }
                catch (ArgumentOutOfRangeException exc)
                {
                    logger.Error(exc, "Modification date is not in valid range.");
                }

                txtChecksum.Text = context.DrmFile.DrmFileInfo.Crc32Checksum.ToString();
                txtOwner.Text = context.DrmFile.DrmFileInfo.Owner;
                txtCopyright.Text = context.DrmFile.DrmFileInfo.Copyright;
                txtAuthor.Text = context.DrmFile.DrmFileInfo.Author;
                txtRevision.Text = context.DrmFile.DrmFileInfo.Revision;
                txtMissionPlan.Text = context.DrmFile.DrmFileInfo.MissionPlan;
                txtPartNumber.Text = context.DrmFile.DrmFileInfo.PartNumber;
            }
            else
            {
                Utilities.Error(Properties.Resources.Message_NoValidFileSelected);
            }
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            context.DrmFile.DrmFileInfo.Owner = txtOwner.Text;
            context.DrmFile.DrmFileInfo.Copyright = txtCopyright.Text;
            context.DrmFile.DrmFileInfo.Author = txtAuthor.Text;
            context.DrmFile.DrmFileInfo.Revision = txtRevision.Text;
            context.DrmFile.DrmFileInfo.MissionPlan = txtMissionPlan.Text;
            context.DrmFile.DrmFileInfo.PartNumber = txtPartNumber.Text;
            // The checksum box is read-only and Show fills it with the uint's ToString, so this
            // Parse round-trips that value; it throws if the box was never filled.
            context.DrmFile.DrmFileInfo.Crc32Checksum = UInt32.Parse(txtChecksum.Text);
            try
            {
                // Rebuilds the timestamp from the date picker's calendar day at midnight plus the
                // time picker's time of day, so day D and 14:30:00 give D at 14:30:00. If parsing
                // fails, the addition is skipped and the stored value stays unchanged.
                context.DrmFile.DrmFileInfo.DateModification = DateTime.Parse(dtpModificationDate.Value.ToShortDateString());
                context.DrmFile.DrmFileInfo.DateModification += dtpModificationTime.Value.TimeOfDay;
            }
            catch (FormatException ex)
            {
                logger.Error(ex, "Cannot parse file modification date.");
            }

            // The fields are written before this check, so the edits are already in the context
            // even when navigation is refused.
            return context.InputObjectPath != null && File.Exists(context.InputObjectPath);
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle => Properties.Resources.PageTitle_General;

        public string StepDescription => string.Empty;

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }
    }
}
