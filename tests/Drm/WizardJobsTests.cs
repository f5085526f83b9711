/*
 * Drives each job of the Digital Rights Editor wizard from its first page through WizardDriver,
 * and checks what the job leaves on disk. Each test gets its own temp folder with a "store"
 * subfolder, which is handed to the driver. The tests read the resulting .drm files back with a
 * plain DrmFileManager. They also decrypt the .aes copy with the PIN and look for the .aestoc
 * table of contents next to the source. Two tests reach past the wizard: one calls the program's
 * private command-line parser through reflection, and one reads the .drm file association back
 * from the current user's registry hive.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DigitalRightsEditor;
using DigitalRightsEditor.Core.Cryptography;
using DigitalRightsEditor.Core.Drm;
using Microsoft.Win32;
using Xunit;
using static FrontEnd.Tests.Drm.WizardDriver;

namespace FrontEnd.Tests.Drm
{
    /// <summary>Each job of the wizard from its start, through the real pages and the window's buttons.</summary>
    public class WizardJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder; the "N"
        /// format keeps the name to 32 hex digits with no hyphens.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "drm-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string store;
        private readonly WizardDriver wizard;

        public WizardJobsTests()
        {
            // The store sits inside dir, so the recursive delete in Dispose also removes whatever
            // the wizard wrote there.
            store = Directory.CreateDirectory(Path.Combine(dir, "store")).FullName;
            wizard = new WizardDriver(store);
        }

        public void Dispose()
        {
            // The driver is disposed first, then the whole tree is removed, including the store
            // and any .aes, .aestoc or .drm files written beside the sources.
            wizard.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A fresh, non-encrypting manager reads each result, so these assertions expect the
        /// wizard's .drm output to be readable without a key.
        /// </summary>
        private static DrmFile Read(string path) => new DrmFileManager().ReadDrmFile(path);

        /// <summary>
        /// Gives the folder pages a real folder holding one file, and returns its full path for
        /// txtFolder.
        /// </summary>
        private string MakeFolder(string name)
        {
            string folder = Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
            File.WriteAllText(Path.Combine(folder, "a.txt"), "text");
            return folder;
        }

        /// <summary>From the General page on: Owner, default pages, the PIN, then Finish.</summary>
        private void FillAndFinish(object generalPage, string owner, string pin)
        {
            // The General page is index 2, so five Next presses land on index 7, the encryption
            // page, which the assertion checks before the PIN is typed; on success callers expect
            // index 8.
            Set(generalPage, "txtOwner", owner);
            wizard.Next(5);
            Assert.Equal(7, wizard.PageIndex);
            Check(wizard.Encryption, "rbPinAutomatic");
            Set(wizard.Encryption, "txtPin", pin);
            wizard.Click("btnFinish");
        }

        [Fact]
        public void CommandLinePathSelectsFolderOrFile()
        {
            // The parser is private and static, so it is found by reflection; each Invoke passes
            // one string[] as the single argument.
            var parse = typeof(WizardContainer).Assembly.GetType("DigitalRightsEditor.Program")
                .GetMethod("GetParamsFromCommandLine", BindingFlags.NonPublic | BindingFlags.Static);
            string pdf = Path.Combine(dir, "a.pdf");
            File.WriteAllText(pdf, "x");

            // Three calls in turn: a folder with a trailing backslash, an existing PDF, and a PDF
            // that does not exist. The assertions below expect the folder without its backslash,
            // and the existing PDF still kept after the missing one.
            parse.Invoke(null, new object[] { new[] { dir + "\\" } });
            parse.Invoke(null, new object[] { new[] { pdf } });
            parse.Invoke(null, new object[] { new[] { Path.Combine(dir, "missing.pdf") } });
            Assert.Equal(dir, ApplicationFactory.Instance.InitialFolder);
            Assert.Equal(pdf, ApplicationFactory.Instance.InitialFile);
            // ApplicationFactory.Instance is shared by the whole test run, so the chosen file is
            // cleared here and does not leak into later tests.
            ApplicationFactory.Instance.InitialFile = null;
        }

        [Fact]
        public void FileAssociationOpensDrmFilesInTheEditor()
        {
            DrmFileAssociations.EnsureAssociationsSet();
            // The default value of .drm names a class key, and that key's shell\open\command
            // default value is the command used to open the file.
            using (var ext = Registry.CurrentUser.OpenSubKey(@"Software\Classes\.drm"))
            using (var command = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + ext.GetValue("") + @"\shell\open\command"))
            {
                // The command must end with a quoted "%1" after a closing quote, that is, a quoted
                // program followed by the clicked file as a quoted argument.
                Assert.EndsWith("\" \"%1\"", (string)command.GetValue(""));
            }
        }

        [Fact]
        public void ProtectPdfWritesAesTocAndDrmInTheStore()
        {
            string pdf = Path.Combine(dir, "Manual.pdf");
            WritePdf(pdf);
            // Page 0 with its default choice leads to the choose-file page (1); the next press
            // reaches the file's General page (2).
            wizard.Next();
            Set(wizard.ChooseFile, "txtFile", pdf);
            wizard.Next();
            FillAndFinish(wizard.FileInfo, "ACME", "Secret42");

            // Index 8 is the page shown after a successful Finish.
            Assert.Equal(8, wizard.PageIndex);
            // The DRM is named after the source file plus ".drm", and is written to the store
            // rather than beside the PDF.
            var drm = Read(Path.Combine(store, "Manual.pdf.drm"));
            Assert.Equal("Manual.pdf", drm.DrmFileInfo.FileName);
            Assert.Equal(new Crc32Calculator().ComputeCrc32(pdf), drm.DrmFileInfo.Crc32Checksum);
            Assert.Equal("ACME", drm.DrmFileInfo.Owner);
            Assert.Equal("Secret42", drm.DrmPermissions.Pin);
            string decrypted = Path.Combine(dir, "decrypted.pdf");
            // The encrypted copy is written beside the source as "Manual.pdf.aes"; decrypting it
            // with AES-256 and the PIN as password must return the original bytes.
            new AesCryptoTransformer(256).Decrypt(pdf + ".aes", decrypted, "Secret42");
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(decrypted));
            // The table of contents goes beside the source as the file name without ".pdf" plus
            // ".aestoc", and must hold the outline titles written by WritePdf.
            string toc = File.ReadAllText(Path.Combine(dir, "Manual.aestoc"));
            Assert.Contains("Chapter Two", toc);
            Assert.Contains("Section 2.1", toc);
            Assert.Contains("Section 2.2", toc);
        }

        [Fact]
        public void PdfOnTheCommandLineStartsOnTheGeneralPage()
        {
            string pdf = Path.Combine(dir, "Manual.pdf");
            WritePdf(pdf);
            // Starting a job from a given PDF skips straight to the General page (index 2), which
            // shows only the file name, not the full path.
            wizard.Controller.CreateDrm(pdf);
            Assert.Equal(2, wizard.PageIndex);
            Assert.Equal("Manual.pdf", Get<TextBox>(wizard.FileInfo, "txtFile").Text);
        }

        [Fact]
        public void RestrictFolderSavesFolderDrmWithThePin()
        {
            Check(wizard.Initial, "rbRestrictAccessToFolder");
            wizard.Next();
            Set(wizard.ChooseFolder, "txtFolder", MakeFolder("Docs"));
            wizard.Next();
            FillAndFinish(wizard.FolderInfo, "ACME", "Folder99");

            // A folder DRM is named after the folder's last path part, and a plain folder job
            // stores IsPublication as false.
            var drm = Read(Path.Combine(store, "Docs.drm"));
            Assert.Equal("Docs", drm.DrmFolderInfo.FolderName);
            Assert.False(drm.DrmFolderInfo.IsPublication);
            Assert.Equal("ACME", drm.DrmFolderInfo.Owner);
            Assert.Equal("Folder99", drm.DrmPermissions.Pin);
        }

        [Fact]
        public void RestrictPublicationSavesAccessLimitation()
        {
            Check(wizard.Initial, "rbRestrictPublication");
            // From the choose-folder page (1), three presses reach the publication-access page
            // (4), which must be enabled for this job.
            wizard.Next();
            Set(wizard.ChooseFolder, "txtFolder", MakeFolder("Pub"));
            wizard.Next(3);
            Assert.True(wizard.PubAccess.Enabled);
            Check(wizard.PubAccess, "chkEnforcePubAccessLimitation");
            // Three more presses reach the encryption page (7); the PIN is typed without picking
            // the automatic option.
            wizard.Next(3);
            Set(wizard.Encryption, "txtPin", "Pub12345");
            wizard.Click("btnFinish");

            var drm = Read(Path.Combine(store, "Pub.drm"));
            Assert.True(drm.DrmFolderInfo.IsPublication);
            Assert.True(drm.DrmPermissions.ForcePubAccessLimitation);
            // The days field is never edited here, so 15 is the value the page saves when left as
            // shown.
            Assert.Equal(15, drm.DrmPermissions.PubAccessDeniedIfNoSyncDays);
        }

        [Fact]
        public void EditExistingDrmSavesInPlaceAndReencrypts()
        {
            string media = Path.Combine(dir, "notes.txt");
            File.WriteAllText(media, "notes");
            // A file DRM saved beside its media as "notes.txt.drm" stands in for one made earlier,
            // with the owner "Old".
            var existing = DrmFile.CreateFileInfo();
            existing.DrmFileInfo.FileName = "notes.txt";
            existing.DrmFileInfo.Owner = "Old";
            new DrmFileManager().SaveDrmFile(existing, media + ".drm");

            // Opening an existing DRM fills the choose-DRM page with its full path before any
            // button is pressed.
            wizard.Controller.OpenExistingDrm(media + ".drm");
            Assert.Equal(media + ".drm", Get<TextBox>(wizard.ChooseDrm, "txtDrmFile").Text);
            wizard.Next();
            // The mode combines the edit flag with the kind of DRM that was read, here a file DRM.
            Assert.Equal(DrmWizardMode.EditDrm | DrmWizardMode.RestrictFile, wizard.Context.Mode);
            FillAndFinish(wizard.FileInfo, "New", "Edit1234");

            // An edit rewrites the .drm in place and writes the .aes beside the media; the store
            // must stay empty.
            Assert.Equal("New", Read(media + ".drm").DrmFileInfo.Owner);
            Assert.True(File.Exists(media + ".aes"));
            Assert.Empty(Directory.GetFiles(store));
        }

        [Fact]
        public void ChooseDrmPageRejectsOtherFilesAndCorruptDrm()
        {
            string bad = Path.Combine(dir, "bad.drm");
            // Text that is not XML stands in for a damaged package.
            File.WriteAllText(bad, "not xml");
            Check(wizard.Initial, "rbEditExisting");
            wizard.Next();
            // A path that does not exist gives the first message below, and the corrupt file gives
            // the second; both keep the wizard on the choose-DRM page (1).
            Set(wizard.ChooseDrm, "txtDrmFile", Path.Combine(dir, "missing.drm"));
            wizard.Next();
            Set(wizard.ChooseDrm, "txtDrmFile", bad);
            wizard.Next();

            Assert.Equal(1, wizard.PageIndex);
            Assert.Equal(new[] { "Selected file is not a Digital Rights package.", "Selected DRM file is corrupted." }, wizard.Dialogs);
        }

        [Fact]
        public void OptionPageChecksKeepTheWizardOnThePage()
        {
            Check(wizard.Initial, "rbRestrictPublication");
            wizard.Next();
            Set(wizard.ChooseFolder, "txtFolder", MakeFolder("Pub"));
            // Two presses from the choose-folder page reach the expiration page (3).
            wizard.Next(2);

            Check(wizard.Expiration, "chkEnforceExpiration");
            Check(wizard.Expiration, "chkWarnUserExpiration");
            // An empty warning message makes the page ask a yes/no question, the first recorded
            // dialog.
            Set(wizard.Expiration, "txtWarnExpirationMessage", "");
            wizard.Next();
            Set(wizard.Expiration, "txtWarnExpirationMessage", "Expires soon");
            // With the message filled but the day count blank, Next shows the second dialog and
            // leaves the wizard on page 3.
            Set(wizard.Expiration, "txtWarnNumDays", "");
            wizard.Next();
            Assert.Equal(3, wizard.PageIndex);
            Set(wizard.Expiration, "txtWarnNumDays", "10");
            wizard.Next();

            Check(wizard.PubAccess, "chkEnforcePubAccessLimitation");
            // A non-numeric day count gives the third dialog and keeps page 4.
            Set(wizard.PubAccess, "txtAccessDeniedIfNoSyncDays", "x");
            wizard.Next();
            Assert.Equal(4, wizard.PageIndex);
            Set(wizard.PubAccess, "txtAccessDeniedIfNoSyncDays", "20");
            wizard.Next(3);

            // "abc" is refused as a PIN on Finish, so the wizard stays on page 7 and nothing is
            // saved.
            Set(wizard.Encryption, "txtPin", "abc");
            wizard.Click("btnFinish");
            Assert.Equal(7, wizard.PageIndex);
            Assert.Equal(new[]
            {
                "Pre Expiration Access Message is empty. Is it really OK? (Yes/No)",
                "Invalid number of access days specified.",
                "Invalid number of access days specified.",
                "The PIN code entered is invalid!",
            }, wizard.Dialogs);
            // The values accepted on each page are already in the context's DrmFile, even though
            // Finish failed.
            Assert.Equal(10, wizard.Context.DrmFile.DrmPermissions.WarnBeforeExpirationDays);
            Assert.Equal(20, wizard.Context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncDays);
        }

        [Fact]
        public void NextStepsShowsThePageThenClose()
        {
            Check(wizard.Initial, "rbRestrictAccessToFolder");
            wizard.Next();
            Set(wizard.ChooseFolder, "txtFolder", MakeFolder("Docs"));
            wizard.Next();
            FillAndFinish(wizard.FolderInfo, "ACME", "Folder99");

            Assert.Equal(8, wizard.PageIndex);
            var browser = Get<Control>(wizard.NextSteps, "webBrowser");
            // The browser fills its content asynchronously, so Pump waits until its first child
            // control has text before the text is checked.
            Pump(() => browser.Controls[0].Text.Length > 0);
            Assert.Contains("Next steps", browser.Controls[0].Text);
            // Close disposes the wizard's form.
            wizard.Click("btnClose");
            Assert.True(wizard.Form.IsDisposed);
        }

        [Fact]
        public void RestartCarriesTheLastSettingsIntoTheNextNewDrm()
        {
            string folder = MakeFolder("Docs");
            Check(wizard.Initial, "rbRestrictAccessToFolder");
            wizard.Next();
            Set(wizard.ChooseFolder, "txtFolder", folder);
            wizard.Next();
            Set(wizard.FolderInfo, "txtCopyright", "(c) ACME");
            FillAndFinish(wizard.FolderInfo, "ACME", "Folder99");

            // Restart returns to page 0 with the default title.
            wizard.Click("btnRestart");
            Assert.Equal(0, wizard.PageIndex);
            Assert.Equal("Digital Rights Editor", wizard.Form.Text);
            Check(wizard.Initial, "rbRestrictAccessToFolder");
            wizard.Next();
            Set(wizard.ChooseFolder, "txtFolder", folder);
            wizard.Next();
            Assert.Equal("(c) ACME", Get<TextBox>(wizard.FolderInfo, "txtCopyright").Text);
        }
    }
}
