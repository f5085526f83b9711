/*
 * Loads the fleet stage-updates page in the embedded browser, keyed by the user's own kUserDir.
 */
using System;
using System.Windows.Forms;

namespace VelbeRio.Commands
{
    class CommandStageFleetUpdates : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowBlankPage();
            String UserID = "";

            // UserID is non-empty only with the special login table, while model.UserID is always
            // passed as well.
            if (model.SpecialLoginTable)
            {
                UserID = model.UserID;
            }
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            string url = string.Format(model.ServerModel.StageFleetUpdateUrl, model.kUserDir, UserID, model.CodeID, model.UserID, version, InstallerCodeID);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }
    }
}
