/*
 * Modal progress dialog built on DlgProcessingAnimation: callers set the bar's maximum and advance
 * it.
 */
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    public class DlgProcessing : DlgProcessingAnimation
    {
        public DlgProcessing() : base()
        {
        }

        /// <summary>
        /// Title and description are also written to the form caption and label here.
        /// </summary>
        public DlgProcessing(string title, string description): base(title, description, 0)
        {
            this.Text = title;
            lblDescription.Text = description;
        }

        public void SetMaximum(int value)
        {
            progressBar.Maximum = value;
        }

        public void Progress(int value)
        {
            // Value must lie between the bar's Minimum and Maximum; Refresh repaints the bar at
            // once.
            progressBar.Value = value;
            progressBar.Refresh();
        }

        public override void ShowView(IWin32Window owner = null)
        {
            // Each showing starts at zero, and ShowDialog blocks until the dialog closes.
            progressBar.Value = 0;
            ShowDialog(owner);
        }
    }
}
