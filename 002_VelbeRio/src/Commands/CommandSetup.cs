/*
 * Shows the settings dialog preloaded with the current folders, proxy, display options, server
 * domain names and aircraft list. Only when it closes with OK are the edited values copied back to
 * the model and server model. In that case the dual-pane layout is reapplied and any missing local
 * folders are created.
 */
using System.Windows.Forms;
using VelbeRio.Dialogs;
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandSetup : VelbeRioCommand
    {
        public override void Execute()
        {
            DlgSettings dlgSettings = new DlgSettings();
            // DialogResult is read from the dialog after this call returns.
            dlgSettings.ShowDialog(
                view,
                model.ServerModel.LocalMasterFolder,
                model.ServerModel.LocalFleetFolder,
                model.ServerModel.LocalAircraftFolder,
                model.ServerModel.LocalTypeFolder,
                model.ServerModel.LocalFlightFolder,
                model.ServerModel.CurrentProxy,
                model.bShowDualPane,
                model.StartupView,
                model.LogEnabled,
                model.ServerModel.PrimaryServerDomainName,
                model.ServerModel.WebDavServerDomainName,
                model.ServerModel.PreviewServerDomainName,
                model.AircraftList);

            // Any result other than OK leaves every setting untouched.
            if (dlgSettings.DialogResult == DialogResult.OK)
            {
                model.bShowDualPane = dlgSettings.ShowDualPane;
                model.StartupView = dlgSettings.StartupView;
                model.LogEnabled = dlgSettings.LogEnabled;

                // Called right after ShowDualPane is copied, so the layout reflects the new value.
                view.SetDualPaneView();

                // These assignments come before the folder creation below, which reads the paths
                // back from the server model.
                model.ServerModel.LocalMasterFolder = dlgSettings.LocalMasterFolder;
                model.ServerModel.LocalFleetFolder = dlgSettings.LocalFleetFolder;
                model.ServerModel.LocalAircraftFolder = dlgSettings.LocalACFolder;
                model.ServerModel.LocalTypeFolder = dlgSettings.LocalTypeFolder;
                model.ServerModel.LocalFlightFolder = dlgSettings.LocalFlightFolder;
                model.ServerModel.PrimaryServerDomainName = dlgSettings.PrimaryServerDomainName;
                model.ServerModel.WebDavServerDomainName = dlgSettings.WebDavServerDomainName;
                model.ServerModel.PreviewServerDomainName = dlgSettings.PreviewServerDomainName;
                model.ServerModel.CurrentProxy = dlgSettings.CurrentProxy;

                // Create local folders if they do not exist			
                FileHelper.TryCreateFolders(
                    model.ServerModel.LocalFleetFolder,
                    model.ServerModel.LocalAircraftFolder,
                    model.ServerModel.LocalTypeFolder,
                    model.ServerModel.LocalFlightFolder
                    );
            }
        }
    }
}
