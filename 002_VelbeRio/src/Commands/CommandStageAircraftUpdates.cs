/*
 * Loads the stage-updates page for the selected aircraft in the embedded browser, using the
 * publications template when IsPubFleet is exactly "Y".
 */
using System;
using System.Windows.Forms;

namespace VelbeRio.Commands
{
    class CommandStageAircraftUpdates : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowBlankPage();
            string url;

            String UserID = "";
            // The conditional UserID fills {1}, while model.UserID is also passed unconditionally
            // at {3}.
            if (model.SpecialLoginTable)
            {
                UserID = model.UserID;
            }
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;

            if (model.IsPubFleet == "Y")
            {
                url = string.Format(model.ServerModel.StagePubsUpdateUrl, model.CurrentSelectedKUserDir, UserID, model.CodeID, model.UserID, version, InstallerCodeID);
            }
            else
            {
                url = string.Format(model.ServerModel.StageAircraftUpdateUrl, model.CurrentSelectedKUserDir, UserID, model.CodeID, model.UserID, version, InstallerCodeID);
            }

            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }
    }
}
