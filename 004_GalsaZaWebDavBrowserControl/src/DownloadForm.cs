/*
 * Shows a small fixed dialog with the current file name and two progress bars for one queued
 * transfer. It refreshes whenever TransferManager raises TasksChanged and once when first shown,
 * and closes once its id is no longer in TotalTransferProgress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// Progress of one transfer: its current file and the whole; closes when the transfer leaves
    /// the queue.
    /// </summary>
    internal class DownloadForm : Form
    {
        private readonly Guid transferId;
        private readonly Label fileLabel = new Label { Location = new Point(10, 10), Size = new Size(380, 20) };
        private readonly ProgressBar fileBar = new ProgressBar { Location = new Point(10, 35), Size = new Size(380, 20) };
        private readonly ProgressBar totalBar = new ProgressBar { Location = new Point(10, 65), Size = new Size(380, 20) };

        public DownloadForm(Guid transferId)
        {
            this.transferId = transferId;
            Text = "Transfer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 95);
            Controls.AddRange(new Control[] { fileLabel, fileBar, totalBar });
            TransferManager.TasksChanged += OnTasksChanged;
            // Without this the static event would keep the closed form reachable and keep calling
            // its handler.
            FormClosed += (s, e) => TransferManager.TasksChanged -= OnTasksChanged;
            Shown += OnTasksChanged;
        }

        private void OnTasksChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, so the handler re-posts itself to the
            // form's thread before it touches any control.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnTasksChanged), sender, e);
                return;
            }
            if (!TotalTransferProgress.Instance.Exists(transferId))
            {
                Close();
                return;
            }
            TransferProgress progress = TotalTransferProgress.Instance[transferId];
            fileLabel.Text = progress.CurrentFileName;
            // Both bars keep the default range of 0 to 100, and a value outside it makes the
            // setter throw.
            fileBar.Value = progress.CurrentFileProgress;
            totalBar.Value = progress.TotalProgress;
        }
    }
}
