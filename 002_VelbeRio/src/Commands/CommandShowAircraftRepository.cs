/*
 * Supplies the aircraft-specific addresses to the shared repository command. These are the
 * repository web page, the local aircraft folder as the source side, the WebDAV folder as the
 * destination, and a UNC path for opening that folder in Windows Explorer. All are keyed by the
 * selected user directory and the session.
 */
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandShowAircraftRepository : CommandShowBaseRepository
    {
        protected override string GetWebBrowserUrl()
        {
            // Side effect: the view's tail-number display is updated each time this URL is built.
            view.SetTailNumbers(model.CurrentSelectedTailNumber);

            string version = System.Windows.Forms.Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;

            string url = string.Format(model.ServerModel.AircraftRepositoryUrl, model.CurrentSelectedKUserDir, model.SessionID, model.SessionKey, version, InstallerCodeID);
            AppLogger.Debug("Calling url: " + url);

            return url;
        }

        protected override string GetExplorerBrowsersSrcUrl()
        {
            return model.ServerModel.LocalAircraftFolder;
        }

        protected override string GetExplorerBrowsersDstUrl()
        {
            string Url = string.Format(model.ServerModel.AircraftRepositoryFolderUrl, model.CurrentSelectedKUserDir, model.SessionID);
            // Only for the built-in default WebDAV host is the leading "www" label replaced by the
            // user directory followed by the FleetAircraft value, giving a per-aircraft host name.
            if (model.ServerModel.WebDavServerDomainName == "webdav.docsportal.example")
            {
                Url = Url.Replace("://www", "://" + model.CurrentSelectedKUserDir + model.FleetAircraft.ToString());
            }
            AppLogger.Debug("Calling url: " + Url);
            return Url;
        }

        protected override string GetOpenFileExplorerUrl()
        {
            string Url = string.Format(model.ServerModel.AircraftRepositoryFolderUrl, model.CurrentSelectedKUserDir, model.SessionID);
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
