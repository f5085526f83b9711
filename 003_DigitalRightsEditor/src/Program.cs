/*
 * Starts the desktop application. It points the log folder at the temp directory, hooks the UI
 * thread's unhandled-exception handler, ensures the file associations and reads the command-line
 * path into ApplicationFactory. It then builds the wizard window with its nine pages in order and
 * runs it. A .drm or .pdf file passed on the command line moves past the first page into the
 * matching flow.
 */
using DigitalRightsEditor.WizardPages;
using DigitalRightsEditor.Properties;
using NLog;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    static class Program
    {
        private static Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Sets the NLog basedir variable, so log targets that use it write to a ConsoleLogs
            // folder under the user's temp folder.
            NLog.LogManager.Configuration.Variables["basedir"] = Path.Combine(Path.GetTempPath(), "ConsoleLogs");
            logger.Debug("CMD args: " + string.Join(", ", args));
            
            // Registered before any form runs, so exceptions on the UI thread reach
            // GlobalExceptionHandler instead of the default dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(GlobalExceptionHandler);

            DrmFileAssociations.EnsureAssociationsSet();
            GetParamsFromCommandLine(args);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            WizardContainer wizardContainer = new WizardContainer();

            // Page order matters: the controller's jumps target indexes 1 and 2, the
            // second-to-last page acts as the summary with Finish, and the last page gets Restart
            // and Close.
            DrmSystemWizardController wizardController = new DrmSystemWizardController(
                wizardContainer,
                new IWizardPage<DrmSystemWizardContext>[]
                    {
                        new InitialPage(),
                        new OpenInitialObjectPage(
                            new ChooseFileToProtectPage(),
                            new ChooseFolderToRestrictPage(),
                            new ChooseDrmFilePage()),
                        new InitialObjectGeneralInfoPage(
                            new GeneralFileInfoPage(),
                            new GeneralFolderInfoPage()),
                        new ExpirationPage(),
                        new PubAccessLimitationPage(),
                        new DescriptionAndLegalPage(),
                        new SupportPage(),
                        new EncryptionPage(),
                        new NextStepsPage(),
                    });

            wizardContainer.SetController(wizardController);
            // StartWizard must come before the jumps below, which consult the page already shown.
            wizardController.StartWizard();

            if (ApplicationFactory.Instance.InitialFile != null)
            {
                // Extensions are compared case-insensitively; any other file type leaves the
                // wizard on its first page.
                if (".drm".Equals(Path.GetExtension(ApplicationFactory.Instance.InitialFile),
                        StringComparison.CurrentCultureIgnoreCase))
                {
                    wizardController.OpenExistingDrm(ApplicationFactory.Instance.InitialFile);
                }
                if (".pdf".Equals(Path.GetExtension(ApplicationFactory.Instance.InitialFile),
                        StringComparison.CurrentCultureIgnoreCase))
                {
                    wizardController.CreateDrm(ApplicationFactory.Instance.InitialFile);
                }
            }

            Application.Run(wizardContainer);
        }

        private static void GetParamsFromCommandLine(string[] args)
        {
            if (args?.Length > 0 && args[0] != null)
            {
                // Only the first argument is used. Trailing backslashes, spaces and quotes are
                // trimmed, so C:\Docs\ followed by a stray quote becomes C:\Docs. A directory is
                // checked before a file, and a path that is neither is only logged.
                string inputPath = args[0].TrimEnd('\\', ' ', '"');
                if (Directory.Exists(inputPath))
                {
                    logger.Debug("InitialFolder: " + inputPath);
                    ApplicationFactory.Instance.InitialFolder = inputPath;
                }
                else if (File.Exists(inputPath))
                {
                    logger.Debug("InitialFile: " + inputPath);
                    ApplicationFactory.Instance.InitialFile = inputPath;
                }
                else
                {
                    logger.Warn(string.Format(Resources.Message_InvalidCmdLinePathNotExist, inputPath));
                }
            }
        }

        private static void GlobalExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            logger.Error(e.Exception);
            // The user sees the exception's message; the details go to the log.
            Utilities.Error(string.Format(Properties.Resources.Message_UnhandledException, e.Exception.Message));
        }
    }
}
