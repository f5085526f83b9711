/*
 * Loads the stage-updates page for the selected aircraft type in the embedded browser.
 */
using System;
using System.Windows.Forms;

namespace VelbeRio.Commands
{
    class CommandStageTypeUpdates : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowBlankPage();
            String UserID = "";

            if (model.SpecialLoginTable)
            {
                UserID = model.UserID;
            }
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            // The type name is percent-escaped for the URL and shifts the remaining arguments one
            // place after index 0.
            string url = string.Format(model.ServerModel.StageTypeUpdateUrl, model.kUserDir, Uri.EscapeDataString(model.CurrentSelectedType), UserID, model.CodeID, model.UserID, version, InstallerCodeID);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }
    }
}
