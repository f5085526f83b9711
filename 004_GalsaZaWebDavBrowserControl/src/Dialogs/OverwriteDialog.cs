/*
 * Modal dialog asking whether to replace an existing file. It has five buttons whose DialogResult
 * values encode the answer.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaZa.WebDav.BrowserControl.Dialogs
{
    /// <summary>
    /// Asks whether to overwrite an existing file. Results: Yes, No, Retry (yes to all), Ignore
    /// (no to all), Cancel (stop the transfer).
    /// </summary>
    internal class OverwriteDialog : Form
    {
        public OverwriteDialog(string fileName, string folder)
        {
            Text = "Confirm File Replace";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(470, 110);
            Controls.Add(new Label { Text = "The folder " + folder + " already contains a file named \"" + fileName + "\".\nDo you want to replace it?", Location = new Point(10, 10), Size = new Size(450, 50) });
            string[] texts = { "Yes", "Yes to All", "No", "No to All", "Cancel" };
            // Parallel to texts by index. Retry and Ignore are reused to carry "Yes to All" and
            // "No to All".
            DialogResult[] results = { DialogResult.Yes, DialogResult.Retry, DialogResult.No, DialogResult.Ignore, DialogResult.Cancel };
            // Buttons step 91 pixels apart from x = 10, so the fifth starts at 374 and ends at
            // 459, inside the 470-wide client area.
            for (int i = 0; i < texts.Length; i++)
                Controls.Add(new Button { Text = texts[i], DialogResult = results[i], Location = new Point(10 + i * 91, 70), Size = new Size(85, 28) });
            // The last control added is the Cancel button, because the label comes first and
            // Cancel is last in the arrays. Esc therefore returns Cancel.
            CancelButton = (Button)Controls[Controls.Count - 1];
        }
    }
}
