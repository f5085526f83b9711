using System;
using System.Windows.Forms;
using System.Diagnostics; // For Process

namespace VelbeRio.Commands
{
    /// <summary>
    /// Starts the MFB tool from a fixed install path.
    /// </summary>
    class CommandLaunchMFB : VelbeRioCommand
    {
        public override void Execute()
        {
            String strMfbPath;

            Process pCommand;

            strMfbPath = "C:\\Program Files\\ZENSAREX\\MFB\\MFB.exe";

            try
            {
                // Set the Process.Startinfo.FileName property and Arguments to 
                //  the executable file and command line arguments to be executed.
                pCommand = Process.Start(strMfbPath);
            }
            catch (Exception e)
            {
                VelbeRio.Core.AppLogger.Error(e);
            }
        }
    }
}
