/*
 * Read-only dialog listing failed transfer items, one per line, with an OK button to close it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalsaZa.WebDav.BrowserControl.Dialogs
{
    /// <summary>
    /// Lists the items a transfer could not process, each with its error.
    /// </summary>
    internal class AccumulativeErrorDialog : Form
    {
        public AccumulativeErrorDialog(Dictionary<string, string> errors)
        {
            Text = "Errors";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(500, 300);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Each dictionary entry becomes one line of the form "key: value". An empty dictionary
            // gives an empty box.
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = string.Join("\r\n", errors.Select(e => e.Key + ": " + e.Value)) });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
