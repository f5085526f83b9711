/*
 * Opens the dashboard in the embedded browser. The aircraft-list setting decides whether the
 * selected user directory or an empty string fills the second placeholder.
 */
using System.Windows.Forms;

namespace VelbeRio.Commands
{
    class CommandShowDashboard : VelbeRioCommand
    {
        public override void Execute()
        {
            string url;

            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;               
            if (model.ShowAircraftList)
            {
                url = string.Format(model.ServerModel.DashboardUrl, model.UserID, model.CurrentSelectedKUserDir, model.CodeID, version, InstallerCodeID, model.SessionID, model.SessionKey);
            }
            else
            {
                // Same argument order as above, with "" in place of the user directory.
                url = string.Format(model.ServerModel.DashboardUrl, model.UserID, "", model.CodeID,version, InstallerCodeID, model.SessionID, model.SessionKey);
            }

            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }
    }
}
