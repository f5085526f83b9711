/*
 * Builds the DRM wizard in-process with the page list Program.Main uses and lets tests set and
 * check page controls through their private fields, press the window's buttons and read the active
 * page index. A 50 ms WinForms timer answers every other open form with OK and records its text in
 * Dialogs; since the timer only ticks while messages are processed, steps that open dialogs must
 * run inside Pump or a modal dialog's own loop. Construct with the store folder before driving any
 * step; Dispose stops the timer, closes the window and clears the folder again. WritePdf writes a
 * small bookmarked PDF with byte-exact cross-reference offsets for file steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DigitalRightsEditor;
using DigitalRightsEditor.WizardPages;

namespace FrontEnd.Tests.Drm
{
    /// <summary>
    /// The wizard as Program.Main builds it, shown without a message loop. Message boxes and the
    /// folder dialog that a step opens are answered OK, and their texts are kept in Dialogs.
    /// </summary>
    internal sealed class WizardDriver : IDisposable
    {
        /// <summary>
        /// The pages are created here and kept, so tests can reach a page's private controls after
        /// the controller has wrapped them.
        /// </summary>
        public readonly WizardContainer Form = new WizardContainer();
        public readonly InitialPage Initial = new InitialPage();
        public readonly ChooseFileToProtectPage ChooseFile = new ChooseFileToProtectPage();
        public readonly ChooseFolderToRestrictPage ChooseFolder = new ChooseFolderToRestrictPage();
        public readonly ChooseDrmFilePage ChooseDrm = new ChooseDrmFilePage();
        public readonly GeneralFileInfoPage FileInfo = new GeneralFileInfoPage();
        public readonly GeneralFolderInfoPage FolderInfo = new GeneralFolderInfoPage();
        public readonly ExpirationPage Expiration = new ExpirationPage();
        public readonly PubAccessLimitationPage PubAccess = new PubAccessLimitationPage();
        public readonly EncryptionPage Encryption = new EncryptionPage();
        public readonly NextStepsPage NextSteps = new NextStepsPage();
        public readonly DrmSystemWizardController Controller;
        /// <summary>
        /// Texts of the answered forms, in the order the timer found them.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        static WizardDriver()
        {
            // As the README starts the wizard: stubs/bin first on PATH, so that a save's "open the folder" reaches explorer.exe.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(FrontEnd.Tests.Console.ConsoleRun.Root, "stubs/bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public WizardDriver(string store)
        {
            // The store folder is set before any page runs; Dispose resets it to null so it does
            // not carry over to the next driver.
            ApplicationFactory.Instance.InitialFolder = store;
            // Pages run in this order; the wrapper pages hold the alternatives (file, folder or
            // DRM file; file or folder info) that one step chooses between.
            Controller = new DrmSystemWizardController(Form, new IWizardPage<DrmSystemWizardContext>[]
            {
                Initial,
                new OpenInitialObjectPage(ChooseFile, ChooseFolder, ChooseDrm),
                new InitialObjectGeneralInfoPage(FileInfo, FolderInfo),
                Expiration, PubAccess, new DescriptionAndLegalPage(), new SupportPage(), Encryption, NextSteps,
            });
            Form.SetController(Controller);
            Controller.StartWizard();
            Form.Show();
            timer.Tick += (s, e) =>
            {
                // The main window and forms owned by another thread are skipped; ToList copies the
                // list first, because answering a form can close it and change OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form && !f.InvokeRequired).ToList())
                {
                    // A message box keeps its text in the private msgbox_text field; forms without
                    // that field are recorded by their title.
                    Dialogs.Add(dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as string ?? dialog.Text);
                    // Setting DialogResult on a modal form closes it and returns OK from its
                    // ShowDialog.
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// activePageIndex is declared on the generic base controller, so the field is looked up on
        /// that type.
        /// </summary>
        public int PageIndex => (int)typeof(CommonWizardController<DrmSystemWizardContext>)
            .GetField("activePageIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Controller);

        public DrmSystemWizardContext Context => Controller.WizardContext;

        /// <summary>
        /// A misspelled field name makes GetField return null, and the call then throws instead of
        /// returning a default.
        /// </summary>
        public static T Get<T>(object page, string name) =>
            (T)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

        public static void Set(object page, string name, string text) => Get<Control>(page, name).Text = text;

        /// <summary>
        /// Checked is set by reflection, so the same call works for check boxes and radio buttons.
        /// </summary>
        public static void Check(object page, string name, bool value = true) =>
            Get<Control>(page, name).GetType().GetProperty("Checked").SetValue(Get<Control>(page, name), value);

        /// <summary>Clicks one of the window's buttons (btnNext, btnPrev, btnFinish, btnRestart, btnClose).</summary>
        public void Click(string button)
        {
            var b = Get<Button>(Form, button);
            // PerformClick does nothing on a button that cannot be selected, so a hidden button is
            // reported instead of being ignored.
            if (!b.Visible)
                throw new InvalidOperationException(button + " is hidden");
            b.PerformClick();
        }

        public void Next(int times = 1)
        {
            for (int i = 0; i < times; i++)
                Click("btnNext");
        }

        public static void Pump(Func<bool> until)
        {
            var watch = Stopwatch.StartNew();
            // Stops on the condition or after 10 000 ms; a timeout raises no error, so the caller
            // has to check the result.
            while (!until() && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();
        }

        public void Dispose()
        {
            // The timer goes first, so no tick answers forms while the window is closing.
            timer.Dispose();
            if (!Form.IsDisposed)
                Form.Close();
            Form.Dispose();
            ApplicationFactory.Instance.InitialFolder = null;
        }

        /// <summary>A two-page PDF with the bookmarks "Chapter One" and "Chapter Two".</summary>
        public static void WritePdf(string path)
        {
            // Objects are numbered from 1 in array order: 1 catalog, 2 page tree, 3 and 4 pages, 5
            // outline root, 6 to 9 bookmarks.
            string page = "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] >>";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R /Outlines 5 0 R >>", "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>", page, page,
                "<< /Type /Outlines /First 6 0 R /Last 7 0 R /Count 4 >>",
                "<< /Title (Chapter One) /Parent 5 0 R /Next 7 0 R /Dest [3 0 R /Fit] >>",
                "<< /Title (Chapter Two) /Parent 5 0 R /Prev 6 0 R /First 8 0 R /Last 9 0 R /Count 2 /Dest [4 0 R /Fit] >>",
                "<< /Title (Section 2.1) /Parent 7 0 R /Next 9 0 R /Dest [4 0 R /Fit] >>",
                "<< /Title (Section 2.2) /Parent 7 0 R /Prev 8 0 R /Dest [4 0 R /Fit] >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // Each offset is taken before the object header is written; with ASCII text the
                // character count is the byte offset.
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            // The table has one entry more than there are objects, because entry 0 is the
            // free-list head.
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            // Offsets are zero-padded to ten digits, for example 9 becomes 0000000009.
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            // startxref holds the offset of the xref keyword saved before the table was written.
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }
    }
}
