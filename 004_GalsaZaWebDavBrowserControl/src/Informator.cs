using System;
using System.Windows.Forms;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// Shows the errors of transfers to the user and writes them to the WebDAV log.
    /// </summary>
    internal static class Informator
    {
        /// <summary>
        /// Message box over the application's first window, shown on that window's thread.
        /// </summary>
        public static void ShowError(string message)
        {
            FileLogger.WriteMessage(message);
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            Action show = () => MessageBox.Show(owner, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (owner != null && owner.InvokeRequired)
                owner.Invoke(show);
            else
                show();
        }
    }
}
