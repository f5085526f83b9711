/*
 * Logs the user out. It unmaps network drives, disposes the pane controls, and turns off the
 * feature flags. It then clears the user fields on the model and loads the close-session URL in a
 * hidden browser. Finally it shows a short processing dialog and resets the toolbar selection and
 * display.
 */
using System.Windows.Forms;
using VelbeRio.Dialogs;
using VelbeRio.Controls;
using VelbeRio.Core.MapDrive;

namespace VelbeRio.Commands
{
    class CommandLogout : VelbeRioCommand
    {
        public override void Execute()
        {
            //  unmaps all mapped drive
            MappedDriveHelper.UnmapAll(model.MappedDrives);

            // The outer loop repeats until the collection is empty; disposing a WinForms control
            // removes it from its parent's Controls.
            while (view.pageSrcDestView.Controls.Count > 0)
            {
                foreach (Control conFile in view.pageSrcDestView.Controls)
                {
                    conFile.Dispose();
                }
            }

            model.EnableDashboard = false;
            model.EnableRepository = false;
            model.EnableStageUpdates = false;
            model.EnableStatus = false;
            model.EnableNotifications = false;
            model.EnablePreview = false;

            // Clearing LoggedInUserName is what ends the background loop in CommandSessionControl,
            // which polls its length each second.
            model.LoggedInUserName = "";
            model.CompanyName = "";
            model.kUserDir   = "";
            model.IsPubFleet = "";
            model.ShowAircraftList = false;
            model.ShowTypeList = false;
            model.Password = "";

            view.ShowBlankPage();
            // DoEvents lets the blank page paint before the slower steps below run.
            Application.DoEvents();

            // Instead of closing down the WebBrowser, 
            //  which takes time, simply access the URL and close the session
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            // The close-session template receives the current SessionID, the product version and
            // the installer code, in that order.
            string url = string.Format(model.ServerModel.CloseSessionUrl, model.SessionID, version, InstallerCodeID);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowserHidden(url);

            // Popup Window - closing all connections...
            new DlgProcessingAnimation("Logout", "Closing all connections...", 1).ShowView();

            view.LastSelectedButton = null;
            view.RadioToggleButton(null);

            view.UpdateDisplay();
        }
    }
}
