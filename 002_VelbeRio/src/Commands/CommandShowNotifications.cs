/*
 * Opens the configuration menu page in the embedded browser as a form POST rather than a GET. The
 * full URL is built from a template and only its part before "?" is logged. The query part is then
 * sent as the UTF-8 request body.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Text;

namespace VelbeRio.Commands
{
    class CommandShowNotifications : VelbeRioCommand
    {
        public override void Execute()
        {
            string url;

            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;
            string menuToOpen = "";
            // When a menu is configured to open automatically, its URL-encoded title is passed and
            // MenuItems is set to null afterwards.
            if (model.ConsoleMenuConfig.AutoOpenExtraFeatures())
            {
                menuToOpen = HttpUtility.UrlEncode(model.ConsoleMenuConfig.FindMenuToAutoOpen().Title);
                model.ConsoleMenuConfig.MenuItems = null;
            }

            if (model.ShowAircraftList)
            {
                url = string.Format(model.ServerModel.ConfigurationMenuUrl, model.UserID, HttpUtility.UrlEncode(model.Password), model.CurrentSelectedKUserDir, model.CodeID, version, InstallerCodeID, model.SessionID, model.SessionKey, menuToOpen);
            }
            else
            {
                url = string.Format(model.ServerModel.ConfigurationMenuUrl, model.UserID, HttpUtility.UrlEncode(model.Password), "", model.CodeID, version, InstallerCodeID, model.SessionID, model.SessionKey, menuToOpen);
            }

            // Only the path is logged, so the query, which carries the password, stays out of the
            // log.
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url.Split('?')[0]);

            // The page is cleared and messages pumped so the POST below starts from an empty page.
            view.ShowWebBrowser("about:blank");
            Application.DoEvents();

            // The template must contain a "?" followed by a non-empty query, or urlParts[1] is out
            // of range.
            string[] urlParts = url.Split(new string[] { "?" }, StringSplitOptions.RemoveEmptyEntries);
            url = urlParts[0];
            string strPostData = urlParts[1];
            var postData = Encoding.UTF8.GetBytes(strPostData);
            view.ShowWebBrowser(url, postData, "Content-Type: application/x-www-form-urlencoded" + Environment.NewLine + "Location: " + url);
        }
    }
}
