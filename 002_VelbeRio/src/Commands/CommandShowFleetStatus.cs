/*
 * Opens the fleet status page in the embedded browser: a filtered status address carries the full,
 * session-bearing status address as its url parameter.
 */
using System.Web;
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandShowFleetStatus : VelbeRioCommand
    {
        public override void Execute()
        {
            string loginTable = "";
            // The login-table slot stays empty unless the account is a login table, in which case
            // it carries the user ID.
            if (model.SpecialLoginTable)
                loginTable = model.UserID;

            string consoleVersion = System.Windows.Forms.Application.ProductVersion;
            string brandingInfo = model.InstallerCodeID;

            string _tmp =string.Format(model.ServerModel.FleetStatusUrlFiltered, model.kUserDir, loginTable, model.CodeID, consoleVersion, brandingInfo);
            
            string _dst = string.Format(model.ServerModel.FleetStatusUrl,  model.kUserDir, loginTable, model.CodeID, model.SessionID, model.SessionKey, consoleVersion, brandingInfo);
            
            // UrlEncode stops the inner address's own ? and & from being read as parameters of the
            // outer address.
            string retVal = _tmp+ "&url="+ HttpUtility.UrlEncode(_dst);
            
            AppLogger.Debug("Calling url: " + retVal);
            view.ShowWebBrowser(retVal);
        }
    }
}
