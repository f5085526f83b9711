/*
 * Loads a status page in the embedded browser in one of three URL forms: a publications status
 * page, a single-aircraft page, or a fleet page that wraps a per-aircraft status URL.
 */
using System;
using System.Windows.Forms;
using System.Web;

namespace VelbeRio.Commands
{
    class CommandShowAircraftStatus : VelbeRioCommand
    {
        public override void Execute()
        {
            string url;

            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            if (model.IsPubFleet == "Y")
            {
                url = string.Format(model.ServerModel.PubsStatusUrl, model.CurrentSelectedKUserDir, model.CodeID, version, InstallerCodeID);
            }
            else if (model.SingleAircraft && !model.SpecialLoginTable)
            {
                url = string.Format(
                model.ServerModel.AircraftStatusSingleACUrl,
                model.CurrentSelectedKUserDir,
                model.CodeID, version, InstallerCodeID);
            }
            else
            {
                String UserID = "";
                if (model.SpecialLoginTable)
                {
                    UserID = model.UserID;
                }
                string urlFleetFiltered = string.Format(model.ServerModel.FleetStatusUrlFiltered, model.kUserDir, UserID, model.CodeID, version, InstallerCodeID);
                string urlStatus = string.Format(model.ServerModel.AircraftStatusUrl, model.kUserDir, view.SelectedTailNumber(), UserID, model.CodeID, model.SessionID, model.SessionKey, version, InstallerCodeID);

                // The inner status URL is URL-encoded and appended as the url parameter, so its
                // own "?" and "&" do not split the outer query. The filtered template must already
                // contain a query for "&" to extend.
                url = urlFleetFiltered + "&url=" + HttpUtility.UrlEncode(urlStatus);
            }

            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }
    }
}
