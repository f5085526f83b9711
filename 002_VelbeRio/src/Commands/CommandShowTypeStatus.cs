/*
 * Shows the status page for the selected aircraft type in the embedded browser by nesting an
 * encoded type status URL inside a filtered fleet URL.
 */
using System;
using System.Windows.Forms;
using System.Web;

namespace VelbeRio.Commands
{
    public class CommandShowTypeStatus : VelbeRioCommand
    {
        public override void Execute()
        {
            String UserID = "";

            // With the special login table the user ID fills the UserID placeholder; otherwise ""
            // is passed.
            if (model.SpecialLoginTable)
            {
                UserID = model.UserID;
            }
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            string urlFleetFiltered = string.Format(model.ServerModel.TypeStatusUrlFiltered, model.kUserDir, UserID, model.CodeID, version, InstallerCodeID);
            // The type is encoded here and again when urlStatus is encoded below, so it reaches
            // the outer query twice-encoded: "A 320" becomes "A+320", then "A%2b320".
            String strTypeUrl = HttpUtility.UrlEncode(model.CurrentSelectedType); 
            string urlStatus = string.Format(model.ServerModel.TypeStatusUrl, model.kUserDir, UserID, model.CodeID, model.SessionID, model.SessionKey, strTypeUrl, version, InstallerCodeID);

            string strUrl = urlFleetFiltered + "&url=" + HttpUtility.UrlEncode(urlStatus);

            VelbeRio.Core.AppLogger.Debug("Calling url: " + strUrl);

            view.ShowWebBrowser(strUrl);
        }
    }
}
