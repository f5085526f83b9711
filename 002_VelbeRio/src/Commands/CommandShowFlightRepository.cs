/*
 * Supplies the flight-specific addresses to the shared repository command. These are the flight
 * repository web page, the local flight folder as the source side, the WebDAV flight folder as the
 * destination, and a UNC path for Windows Explorer. All are keyed by the selected user directory
 * and session, and the rewriting matches the aircraft repository.
 */
using System;
using System.Windows.Forms;
using VelbeRio.Dialogs;
using VelbeRio.Model;
using VelbeRio.Controls;
using VelbeRio.Core;
using VelbeRio.Core.MapDrive;

namespace VelbeRio.Commands
{
    class CommandShowFlightRepository : CommandShowBaseRepository
    {
        protected override string GetWebBrowserUrl()
        {
            // Side effect: the view's tail-number display is refreshed whenever this URL is built.
            view.SetTailNumbers(model.CurrentSelectedTailNumber);

            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;

            string url = string.Format(
                model.ServerModel.FlightRepositoryUrl,
                model.CurrentSelectedKUserDir,
                model.SessionID,
                model.SessionKey,
                version,
                InstallerCodeID);
            AppLogger.Debug("Calling url: " + url);
            return url;
        }

        protected override string GetExplorerBrowsersSrcUrl()
        {
            return model.ServerModel.LocalFlightFolder;
        }

        protected override string GetExplorerBrowsersDstUrl()
        {
            // Folder URLs take only the user directory and SessionID; the session key is not
            // passed to this template.
            string Url = string.Format(model.ServerModel.FlightRepositoryFolderUrl, model.CurrentSelectedKUserDir, model.SessionID);
            // For the built-in default WebDAV host, "www" is replaced by the user directory plus
            // the FleetAircraft value to form the host name.
            if (model.ServerModel.WebDavServerDomainName == "webdav.docsportal.example")
            {
                Url = Url.Replace("://www", "://" + model.CurrentSelectedKUserDir + model.FleetAircraft.ToString());
            }
            AppLogger.Debug("Calling url: " + Url);
            return Url;
        }

        protected override string GetOpenFileExplorerUrl()
        {
            string Url = string.Format(model.ServerModel.FlightRepositoryFolderUrl, model.CurrentSelectedKUserDir, model.SessionID);
            Url = Url.Replace("https://", "\\\\")
                        .Replace("/", "\\")
                        .Replace("www.docsportal.example", string.Format("{0}{1}.docsportal.example@SSL@443", model.CurrentSelectedKUserDir, model.FleetAircraft));

            if (model.ServerModel.WebDavServerDomainName != "webdav.docsportal.example")
            {
                Url = Url.Replace(model.ServerModel.WebDavServerDomainName, model.ServerModel.WebDavServerDomainName + "@SSL@443");
            }
            AppLogger.Debug("Calling url: " + Url);
            return Url;
        }
    }
}
