/*
 * Wizard step that sets the PIN policy, the PIN and the permission flags, then saves the result.
 * Show loads the context's permissions into radio buttons and check boxes. IsGoNext validates the
 * PIN, writes the controls back, encrypts the input file in file mode, writes the .drm file
 * through SaveDrm and reports success. The PIN is also kept in the context's CurrentPin, which
 * SaveEncryptedMedia uses for encryption and which Show offers again outside edit mode. A failed
 * step returns false, so the wizard stays on this page.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DigitalRightsEditor.Properties;
using NLog;
using Microsoft.Win32;
using System.Diagnostics;

namespace DigitalRightsEditor
{
    public partial class EncryptionPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public EncryptionPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // Both check boxes are hidden in RestrictFolder and RestrictPublication modes, but
            // IsGoNext still writes their checked state, so they keep the values loaded here.
            chkAllowToExportToApps.Visible =
                chkForceDecryptionEveryRead.Visible = !(context.Mode == DrmWizardMode.RestrictFolder || context.Mode == DrmWizardMode.RestrictPublication);

            // Two flags map to three radio buttons: neither flag set is automatic, MustAskForPin
            // alone is first time, and both set is every open. ForcePinEveryOpen without
            // MustAskForPin checks none of them.
            rbPinAutomatic.Checked = !(context.DrmFile.DrmPermissions.MustAskForPin || context.DrmFile.DrmPermissions.ForcePinEveryOpen);
            rbPinFirstTime.Checked = context.DrmFile.DrmPermissions.MustAskForPin && !context.DrmFile.DrmPermissions.ForcePinEveryOpen;
            rbPinAllTheTime.Checked = context.DrmFile.DrmPermissions.MustAskForPin && context.DrmFile.DrmPermissions.ForcePinEveryOpen;
            // In edit mode the stored PIN is shown; otherwise the PIN entered earlier in this
            // session, if any, is offered again.
            txtPin.Text = (context.IsEditDrmMode) ? context.DrmFile.DrmPermissions.Pin : context.CurrentPin;
            
            chkAllowToExportToApps.Checked = context.DrmFile.DrmPermissions.AllowToExportToApps;
            chkForceDecryptionEveryRead.Checked = context.DrmFile.DrmPermissions.ForceDecryptionEveryRead;
            chkAllowPrint.Checked = context.DrmFile.DrmPermissions.AllowPrint;
            chkAllowPrintAll.Checked = context.DrmFile.DrmPermissions.AllowPrintAll;
            chkAllowAnnotate.Checked = context.DrmFile.DrmPermissions.AllowAnnotate;
            chkAllowText.Checked = context.DrmFile.DrmPermissions.AllowText;
            chkAllowExport.Checked = context.DrmFile.DrmPermissions.AllowExport;
            chkAllowUpload.Checked = context.DrmFile.DrmPermissions.AllowUpload;
            chkAllowEmail.Checked = context.DrmFile.DrmPermissions.AllowEmail;
            chkAllowEmailAll.Checked = context.DrmFile.DrmPermissions.AllowEmailAll;
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // If no radio button is checked, the two flags keep the values they were loaded with.
            if (rbPinAutomatic.Checked) {
                context.DrmFile.DrmPermissions.MustAskForPin = false;
                context.DrmFile.DrmPermissions.ForcePinEveryOpen = false;
            } else if (rbPinFirstTime.Checked) {
                context.DrmFile.DrmPermissions.MustAskForPin = true;
                context.DrmFile.DrmPermissions.ForcePinEveryOpen = false;
            } else if (rbPinAllTheTime.Checked) {
                context.DrmFile.DrmPermissions.MustAskForPin = true;
                context.DrmFile.DrmPermissions.ForcePinEveryOpen = true;
            }

            // Validation runs after the PIN flags are written, so a rejected PIN still leaves
            // those flag changes in the context.
            if (!IsPinValid(txtPin.Text))
            {
                Utilities.Error(String.Format(Resources.Message_PinIsInvalid, Settings.Default.MinPinLength));
                return false;
            }

            // CurrentPin must be set before SaveEncryptedMedia, which encrypts with it. The PIN is
            // stored in the DRM data only in automatic mode or folder mode; otherwise it is null.
            context.CurrentPin = txtPin.Text;
            context.DrmFile.DrmPermissions.Pin = (rbPinAutomatic.Checked || context.IsFolderMode) ? txtPin.Text : null;

            context.DrmFile.DrmPermissions.AllowToExportToApps = chkAllowToExportToApps.Checked;
            context.DrmFile.DrmPermissions.ForceDecryptionEveryRead = chkForceDecryptionEveryRead.Checked;
            context.DrmFile.DrmPermissions.AllowPrint = chkAllowPrint.Checked;
            context.DrmFile.DrmPermissions.AllowPrintAll = chkAllowPrintAll.Checked;
            context.DrmFile.DrmPermissions.AllowAnnotate = chkAllowAnnotate.Checked;
            context.DrmFile.DrmPermissions.AllowText = chkAllowText.Checked;
            context.DrmFile.DrmPermissions.AllowExport = chkAllowExport.Checked;
            context.DrmFile.DrmPermissions.AllowUpload = chkAllowUpload.Checked;
            context.DrmFile.DrmPermissions.AllowEmail = chkAllowEmail.Checked;
            context.DrmFile.DrmPermissions.AllowEmailAll = chkAllowEmailAll.Checked;

            // In file mode the encrypted copy is written before the .drm file, so a later failure
            // or a cancelled save leaves the .aes file on disk.
            if (context.IsFileMode && !SaveEncryptedMedia(context)) {
                return false;
            }

            if (!SaveDrm(context))
            {
                return false;
            }

            // Cleared only after the .drm file has been written, so the saved file carries the
            // value it had before this step.
            context.DrmFile.DrmPermissions.ForceExpirationPolicy = false;

            Utilities.Info(Resources.Message_DrmSaved);

            return true;
        }

        /// <summary>
        /// Works out where the .drm file goes, replaces any existing file there, saves it and opens
        /// the containing folder in Explorer. Any exception, including one from the save, is logged
        /// and shown, and the method returns false.
        /// </summary>
        private bool SaveDrm(DrmSystemWizardContext context)
        {
            try
            {
                // Default location is next to the input: report.pdf gives report.pdf.drm.
                string drmFilePath = context.InputObjectPath + ".drm";

                // Ask for individual file location
                if (context.Mode == DrmWizardMode.RestrictFolder ||
                    context.Mode == DrmWizardMode.RestrictFile ||
                    context.Mode == DrmWizardMode.RestrictPublication)
                {
                    var registry = new RegistryWrapper();
                    // The initial folder comes from the application factory, falling back to the
                    // folder last chosen, which is stored in the registry below.
                    folderBrowserDialog.SelectedPath = ApplicationFactory.Instance.InitialFolder ??
                                                       registry.TryGetValue<string>(@"UserDefinedDrmStore", false);

                    if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    {
                        // Cancelling the dialog aborts without a message.
                        return false;
                    }

                    string folder = folderBrowserDialog.SelectedPath;
                    registry.SetValue("UserDefinedDrmStore", folder);

                    // A file keeps its .drm name in the chosen folder (report.pdf.drm); folders
                    // and publications are named after DrmFolderInfo.FolderName plus .drm.
                    if (context.Mode == DrmWizardMode.RestrictFile)
                    {
                        drmFilePath = Path.Combine(folder, Path.GetFileName(drmFilePath));
                    }
                    else
                    {
                        drmFilePath = Path.Combine(folder, context.DrmFile.DrmFolderInfo.FolderName) + ".drm";
                    }
                }

                // A failed delete is only logged, and the save that follows then runs against the
                // existing file.
                try
                {
                    if (File.Exists(drmFilePath))
                    {
                        File.Delete(drmFilePath);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e);
                }

                ApplicationFactory.Instance.DrmFileManager.SaveDrmFile(context.DrmFile, drmFilePath);

                Process.Start("explorer.exe", Path.GetDirectoryName(drmFilePath));

                return true;
            }
            catch (Exception e)
            {
                string msg = String.Format(Resources.Message_FailedToSaveDrmFile, e.Message);
                logger.Error(e);
                Utilities.Error(msg);
                return false;
            }
        }

        /// <summary>
        /// Accepts only PINs at least MinPinLength long and made solely of Char.IsLetterOrDigit
        /// characters; with a minimum of 6, "ab12cd" passes while "ab12c" and "ab12c!" fail.
        /// </summary>
        private static bool IsPinValid(string pin)
        {
            if (pin == null || pin.Length < Settings.Default.MinPinLength)
            {
                return false;
            }

            foreach (char c in pin)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Encrypts the input file to a sibling .aes file with CurrentPin and, for PDFs, may
        /// extract a table of contents. Returns false when the input can't be opened or encryption
        /// fails.
        /// </summary>
        private static bool SaveEncryptedMedia(DrmSystemWizardContext context)
        {
            try
            {
                // Opening and at once closing the file checks that it exists and can be read
                // before anything is deleted or written.
                using (File.OpenRead(context.InputObjectPath))
                {
                }
            }
            catch (Exception e)
            {
                logger.Error(e, Resources.Message_NoValidMediaFileSelected);
                Utilities.Error(Resources.Message_NoValidMediaFileSelected);
                return false;
            }

            string mediaFilePath = context.InputObjectPath + ".aes";

            try
            {
                if (File.Exists(mediaFilePath))
                {
                    File.Delete(mediaFilePath);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, e.Message);
            }

            try
            {
                ApplicationFactory.Instance.MediaFileCryptoTransformer.Encrypt(context.InputObjectPath, mediaFilePath, context.CurrentPin);
            }
            catch (Exception e)
            {
                string msg = String.Format(Resources.Message_FailedToSaveFile, Path.GetFileName(mediaFilePath));
                logger.Error(e, msg);
                Utilities.Error(msg);
                return false;
            }

            // Try to generate the TOC file
            if (Settings.Default.GenerateTOC && 
                ".pdf".Equals(Path.GetExtension(context.InputObjectPath), StringComparison.InvariantCultureIgnoreCase))
            {
                // TOC extraction runs only when GenerateTOC is set and the extension is .pdf in
                // any letter case; a failure is shown as information and does not stop the save.
                try
                {
                    ApplicationFactory.Instance.TocExtractorService.ExtractTOC(context.InputObjectPath, false);
                }
                catch (Exception e)
                {
                    string msg = String.Format(Resources.Message_FailedToSaveTOC,
                                               Path.GetFileName(context.InputObjectPath));
                    logger.Error(e, msg);
                    Utilities.Info(msg);
                }
            }

            return true;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle
        {
            get { return Resources.PageTitle_Encryption; }
        }

        public string StepDescription
        {
            get { return String.Empty; }
        }

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }

        /// <summary>
        /// Fills the PIN box with MinPinLength characters from a 60-character alphabet of letters
        /// and digits, so the result always passes IsPinValid.
        /// </summary>
        private void btnGeneratePin_Click(object sender, EventArgs e)
        {
            string chars = "0123456789abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ";
            char[] charArray = new char[Settings.Default.MinPinLength];
            byte[] randomBytes = new byte[4];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < Settings.Default.MinPinLength; i++)
                {
                    random.GetBytes(randomBytes);
                    // Four random bytes form a uint that is reduced modulo the alphabet length:
                    // 125 gives index 5, the character '5', and 70 gives index 10, the character
                    // 'a'.
                    charArray[i] = chars[(int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)chars.Length)];
                }
            }

            txtPin.Text = new string(charArray);
        }
    }
}
