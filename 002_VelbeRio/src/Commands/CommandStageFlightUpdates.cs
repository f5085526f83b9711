/*
 * Loads the flight stage-updates page for the selected user directory in the embedded browser.
 */
using System;
using System.Windows.Forms;

namespace VelbeRio.Commands
{
    class CommandStageFlightUpdates : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowBlankPage();
            String UserID = "";

            // UserID is filled only with the special login table; model.UserID is still passed
            // separately at index 3.
            if (model.SpecialLoginTable)
            {
                UserID = model.UserID;
            }
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            string url = string.Format(model.ServerModel.StageFlightUpdateUrl, model.CurrentSelectedKUserDir, UserID, model.CodeID, model.UserID, version, InstallerCodeID);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }
    }
}
