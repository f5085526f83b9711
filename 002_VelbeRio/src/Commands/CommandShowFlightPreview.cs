/*
 * Loads the flight preview for the selected aircraft in the embedded browser, after the same
 * tail-number repair as the aircraft preview.
 */
using System.Windows.Forms;
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandShowFlightPreview : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowBlankPage();

            if (model.CurrentSelectedTailNumber == "System.Data.DataRowView")
            {
                view.GrabTheCurrentlySelectedAircraftRegistration();
            }
            view.SetTailNumbers(model.CurrentSelectedTailNumber);

            string url = GetPreviewUrl();
            AppLogger.Debug("Calling url: " + url);

            view.ShowWebBrowser(url);
        }

        protected string GetPreviewUrl()
        {
            string version = Application.ProductVersion;
            string m_installerCodeID = model.InstallerCodeID;
            // Argument order differs from the aircraft preview: CodeID sits at index 1, shifting
            // the user, session and domain values one place along, so the flight template must
            // follow this order.
            return string.Format(
                model.ServerModel.PreviewFlightUrl,
                model.CurrentSelectedKUserDir,
                model.CodeID,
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
