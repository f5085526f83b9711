/*
 * Supplies the type-specific addresses to the shared repository command. These are the type
 * repository web page, the local type folder as the source side, the WebDAV folder of the selected
 * type as the destination, and a UNC path for Windows Explorer. Unlike the aircraft and flight
 * versions, they are keyed by the user's own kUserDir.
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
    class CommandShowTypeRepository : CommandShowBaseRepository
    {
        protected override string GetWebBrowserUrl()
        {
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            string url = string.Format(model.ServerModel.TypeRepositoryUrl, model.kUserDir, model.SessionID, model.SessionKey, version, InstallerCodeID);
            AppLogger.Debug("Calling url: " + url);
            return url;
        }

        protected override string GetExplorerBrowsersSrcUrl()
        {
            return model.ServerModel.LocalTypeFolder;
        }

        protected override string GetExplorerBrowsersDstUrl()
        {
            // The type name is appended after formatting, escaped, so "A 320" adds "A%20320" to
            // the folder URL.
            string Url = string.Format(model.ServerModel.TypeRepositoryFolderUrl, model.kUserDir, model.SessionID) + Uri.EscapeDataString(model.CurrentSelectedType);
            if (model.ServerModel.WebDavServerDomainName == "webdav.docsportal.example")
            {
                // The default-host rewrite uses kUserDir plus FleetAircraft as the host label, not
                // the selected user directory.
                Url = Url.Replace("://www", "://" + model.kUserDir + model.FleetAircraft.ToString());
            }
            AppLogger.Debug("Calling url: " + Url);
            return Url;
        }

        protected override string GetOpenFileExplorerUrl()
        {
            // A network path takes the type name as it is; percent escapes would stay literal.
            string Url = string.Format(model.ServerModel.TypeRepositoryFolderUrl, model.kUserDir, model.SessionID) + model.CurrentSelectedType;
            Url = Url.Replace("https://", "\\\\")
                        .Replace("/", "\\")
                        .Replace("www.docsportal.example", string.Format("{0}{1}.docsportal.example@SSL@443", model.kUserDir, model.FleetAircraft));

            if (model.ServerModel.WebDavServerDomainName != "webdav.docsportal.example")
            {
                Url = Url.Replace(model.ServerModel.WebDavServerDomainName, model.ServerModel.WebDavServerDomainName + "@SSL@443");
            }
            AppLogger.Debug("Calling url: " + Url);
            return Url;
        }
    }
}
