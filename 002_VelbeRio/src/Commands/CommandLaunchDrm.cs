/*
 * Starts an external program, the first path in the server model's DRM path list that exists on
 * disk, and passes it the current pane's location as one quoted argument. When no listed path
 * exists, nothing is started.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using VelbeRio.Model;
using VelbeRio.Dialogs;
using System.Diagnostics; // For Process

namespace VelbeRio.Commands
{
    class CommandLaunchDrm : VelbeRioCommand
    {
        public override void Execute()
        {
            // FirstOrDefault returns null when none of the listed files exists, and the check
            // below treats that the same as an empty path.
            var drmPath = model.ServerModel.LaunchDrmPath.FirstOrDefault(f => File.Exists(f));
            if (string.IsNullOrEmpty(drmPath))
            {
                return;
            }

            var url = GetCurrentPaneUrl();

            Process pCommand;

            // Set the Process.Startinfo.FileName property and Arguments to 
            //  the executable file and command line arguments to be executed.
            pCommand = new Process { EnableRaisingEvents = false, StartInfo = { FileName = drmPath, Arguments = "\"" + url + "\"" } };

            // Start the process.
            pCommand.Start();
        }

        private string GetCurrentPaneUrl()
        {
            try
            {
                // Forward slashes become backslashes so the argument reads as a Windows path. Any
                // exception is logged and gives an empty string, so the program is then started
                // with "" as its argument.
                return view.explorerDoublePaneCurrent.GetCurrentUrl().Replace("/", "\\");
            }
            catch (Exception ex)
            {
                VelbeRio.Core.AppLogger.Error(ex, "Return empty string");
                return "";
            }
        }
    }
}
