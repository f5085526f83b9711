/*
 * Loads the fleet-level preview in the embedded browser. Unlike the aircraft and flight previews,
 * it keys the URL by the user's own kUserDir rather than the current selection, and does not blank
 * the page first.
 */
using System.Windows.Forms;
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandShowFleetPreview : VelbeRioCommand
    {
        public override void Execute()
        {
            string url = GetPreviewUrl();
            AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }

        protected string GetPreviewUrl()
        {
            string version = Application.ProductVersion;
            string m_installerCodeID = model.InstallerCodeID;
            // The skip-reindex flag fills two placeholders of the template.
            return string.Format(
                model.ServerModel.PreviewFleetUrl,
                model.kUserDir,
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
