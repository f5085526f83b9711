/*
 * Loads the preview for the selected aircraft type in the embedded browser, clearing it to
 * about:blank first. The URL is keyed by the user's kUserDir and the escaped type name.
 */
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandShowTypePreview : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowWebBrowser("about:blank");
            string url = GetPreviewUrl();
            AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }

        protected string GetPreviewUrl()
        {
            string version = System.Windows.Forms.Application.ProductVersion;
            string m_installerCodeID = model.InstallerCodeID;
            // EscapeDataString percent-encodes the type name so spaces and slashes cannot break
            // the URL; for example, "A 320/B" becomes "A%20320%2FB".
            return string.Format(
                model.ServerModel.PreviewTypeUrl,
                model.kUserDir,
                System.Uri.EscapeDataString(model.CurrentSelectedType),
                model.UserID,
                model.SessionID,
                model.SessionKey,
                model.ServerModel.PreviewServerDomainName,
                version,
                m_installerCodeID,
                model.SkipReindexOnPreview.ToYesNoString(),
                model.SkipReindexOnPreview.ToYesNoString());
        }
    }
}
