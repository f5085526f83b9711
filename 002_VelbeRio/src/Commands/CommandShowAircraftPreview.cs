/*
 * Shows a preview page for the selected aircraft in the embedded browser. It clears the page,
 * repairs the tail number if needed, pushes it to the view, and loads a preview URL. Whether the
 * fleet is a publications fleet decides which template is used.
 */
using System.Windows.Forms;
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    class CommandShowAircraftPreview : VelbeRioCommand
    {
        public override void Execute()
        {
            view.ShowBlankPage();

            // When the stored selection is the literal type name of DataRowView (a bound row's
            // default ToString) rather than a registration, the view is asked to read the
            // registration again.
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
            // Only an exact "Y" picks the publications template. Both templates receive the same
            // nine arguments, with the skip-reindex flag converted by ToYesNoString and passed
            // twice.
            if (model.IsPubFleet == "Y")
            {
                return string.Format(
                    model.ServerModel.PreviewPubsUrl,
                    model.CurrentSelectedKUserDir,
                    model.UserID,
                    model.SessionID,
                    model.SessionKey,
                    model.ServerModel.PreviewServerDomainName,
                    version,
                    m_installerCodeID,
                    model.SkipReindexOnPreview.ToYesNoString(),
                    model.SkipReindexOnPreview.ToYesNoString());
            }

            return string.Format(
                model.ServerModel.PreviewAircraftUrl,
                model.CurrentSelectedKUserDir,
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
