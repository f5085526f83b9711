/*
 * Opens the web console in the default browser. Execute starts from an anonymous URL chosen by
 * product code. If the user holds a session (non-zero SessionID), it posts the credentials and
 * session to the authenticate endpoint. When the JSON reply reports success, the authenticated URL
 * carrying the returned session key is used instead. Any failure in that exchange leaves the
 * anonymous URL in place.
 */
using System;
using System.Windows.Forms;
using System.Text;
using VelbeRio.Model;
using System.Web;
using System.Web.Script.Serialization;
using System.Net;
using System.IO;

namespace VelbeRio.Commands
{
    class CommandLaunchWebsite : VelbeRioCommand
    {
        /// <summary>
        /// Shape of the JSON reply. JavaScriptSerializer fills the public fields by name, and
        /// Success stays false from the constructor when the reply omits it.
        /// </summary>
        class WebAuthenticateResult
        {
            public string SessionKey;
            public bool Success;

            public WebAuthenticateResult()
            {
                this.Success = false;
            }
        }

        public override void Execute()
        {
            var url = GenerateWebConsoleUrlForAnonimousUser();

            WebAuthenticateResult result;
            // Short-circuit order matters. The request is only sent when a session exists, and
            // result is only read after AuthenticateUserUsingWebConsole has assigned it, which it
            // does on both its success and failure paths.
            if (CurrentUserAuthenticated() && AuthenticateUserUsingWebConsole(out result) && result.Success)
            {
                url = GenerateWebConsoleUrlForAuthenticatedUser(result);
            }

            // Process.Start with a URL hands it to the shell, which opens it in the default
            // browser.
            System.Diagnostics.Process.Start(url);
        }

        private bool CurrentUserAuthenticated()
        {
            return model.SessionID != 0;
        }

        /// <summary>
        /// Returns true whenever a reply was received and parsed, even when Success is false, which
        /// is why the caller also checks result.Success. On any exception (network, HTTP error
        /// status, malformed JSON), result becomes a fresh object with Success false and the method
        /// returns false.
        /// </summary>
        private bool AuthenticateUserUsingWebConsole(out WebAuthenticateResult result)
        {
            try
            {
                VelbeRio.Core.AppLogger.Debug("Calling url: " + model.ServerModel.WebsiteAuthenticate);
                var url = model.ServerModel.WebsiteAuthenticate;
                // User name and password are URL-encoded, while the numeric SessionID and the
                // SessionKey are inserted as they are.
                var strPostData = string.Format("username={0}&password={1}&sessionId={2}&sessionKey={3}", HttpUtility.UrlEncode(model.UserID), HttpUtility.UrlEncode(model.Password), model.SessionID, model.SessionKey);

                var request = WebRequest.Create(url);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";
                var data = Encoding.ASCII.GetBytes(strPostData);
                // ContentLength is taken from the same byte array that is written below, so the
                // declared and sent lengths agree.
                request.ContentLength = data.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (var reader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    var json = new JavaScriptSerializer();
                    string response = reader.ReadToEnd();

                    result = (WebAuthenticateResult)json.Deserialize(response, typeof(WebAuthenticateResult));
                    return true;
                }
            }
            catch (Exception ex)
            {
                VelbeRio.Core.AppLogger.Error(ex, "Returns FALSE, out new WebAuthenticateResult");
                result = new WebAuthenticateResult();
                return false;
            }
        }

        private string GenerateWebConsoleUrlForAnonimousUser()
        {
            // Default template, replaced below for the product codes that have their own. The
            // second format argument is an empty string, so a {1} placeholder in any of these
            // templates comes out blank.
            var url = string.Format(this.model.ServerModel.LaunchWebsiteUrl, this.model.UserID, "");
            if (this.model.CodeID == CodeId.Belvebex || this.model.CodeID == CodeId.BRINOTOR)
            {
                url = string.Format(this.model.ServerModel.LaunchWebsiteUrlBA, this.model.UserID, "");
            }
            else if (this.model.CodeID == CodeId.Ralsaro)
            {
                url = string.Format(this.model.ServerModel.LaunchWebsiteUrlRalsaro, this.model.UserID, "");
            }
            else if (this.model.CodeID == CodeId.DalneFen)
            {
                url = string.Format(this.model.ServerModel.LaunchWebsiteUrlDalneFen, this.model.UserID, "");
            }
            else if (this.model.CodeID == CodeId.BRATATRO)
            {
                url = string.Format(this.model.ServerModel.LaunchWebsiteUrlBRATATRO, this.model.UserID, "");
            }
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);
            return url;
        }

        private string GenerateWebConsoleUrlForAuthenticatedUser(WebAuthenticateResult authResult)
        {
            // Placeholders receive UserID, SessionID and the session key returned by the
            // authentication reply, not model.SessionKey.
            var url = string.Format(this.model.ServerModel.LaunchWebsiteAuthenticatedUrl, this.model.UserID, this.model.SessionID, authResult.SessionKey);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);
            return url;
        }
    }
}
