using System.Windows.Forms;
using System.Diagnostics; // For Process

namespace VelbeRio.Commands
{
    /// <summary>
    /// Opens the support page for this code ID in the default browser.
    /// </summary>
    class CommandSupport : VelbeRioCommand
    {
        public override void Execute()
        {
            string url = GetSupportUrl();

            Process pCommand;

            // Set the Process.Startinfo.FileName property and Arguments to 
            //  the executable file and command line arguments to be executed.
            pCommand = new Process { EnableRaisingEvents = false, StartInfo = { FileName = url } };

            // Start the process.
            pCommand.Start();
        }

        /// <summary>
        /// Virtual so a subclass can supply a different support address.
        /// </summary>
        protected virtual string GetSupportUrl()
        {
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            string url = string.Format(model.ServerModel.SupportUrl, model.CodeID, version, InstallerCodeID);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);
            return url;
        }
    }
}
