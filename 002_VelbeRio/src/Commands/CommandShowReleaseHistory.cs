using System;
using System.Diagnostics; // For Process

namespace VelbeRio.Commands
{
    /// <summary>
    /// Opens the release history page in the default browser.
    /// </summary>
    class CommandShowReleaseHistory : VelbeRioCommand
    {
        public override void Execute()
        {
            String strAppDocUrl = "https://www.zensarex.net/info/ConsoleReleaseHistory.html";

            Process pCommand;

            // Set the Process.Startinfo.FileName property and Arguments to 
            //  the executable file and command line arguments to be executed.
            pCommand = new Process { EnableRaisingEvents = false, StartInfo = { FileName = strAppDocUrl } };

            // Start the process.
            pCommand.Start();
        }
    }
}
