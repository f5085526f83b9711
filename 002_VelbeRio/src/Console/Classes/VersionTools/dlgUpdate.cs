/*
 * Runs an update job for one code id on a background task and shows its progress in a dialog. The
 * worker raises OnUpdateMessage, and UpdateMessage carries that text onto the label, the log list
 * and the Cancel button. The constructor sets the version-info URL. Shown then starts the task,
 * and both Shown and the timer watch it to close the dialog. Cancel signals the shared token
 * source and waits for the task to end. The log list is owner-drawn, with row heights sized to the
 * text length.
 */
using VelbeRio.Core;
using VelbeRio.Core.VersionTools;
using VelbeRio.Model;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Console.Classes.VersionTools
{
    public partial class dlgUpdate : Form
    {
        #region Fields
        private string _codeId;
        /// <summary>
        /// One source feeds both StartNew and UpdateProcess, so a Cancel click reaches the task's
        /// start and the running worker alike.
        /// </summary>
        private readonly CancellationTokenSource tokenSource = new CancellationTokenSource();
        private System.Threading.Tasks.Task<EndUpdateState> _worker;
        #endregion

        #region Constructors
        public dlgUpdate(string codeID)
        {
            _codeId = codeID;
            InitializeComponent();

            // The URL is written to a static member of VersionChecker, so it is shared by
            // everything that reads it, not just this dialog.
            InitVersionUpdateInfoUrl();
        }
        #endregion

        #region Methods
        private void InitVersionUpdateInfoUrl()
        {
            var urlModel = new ServerModelWrapper(new ServerUrlModel());
            string domainName = new ConsoleRegistry().TryGetValue("PrimaryServerDomainName", false)?.ToString();
            // A missing or null registry value falls back to the fixed default host; an empty
            // string stored there is kept as is.
            urlModel.PrimaryServerDomainName = (domainName ?? "primary-server.example");
            VersionChecker.VersionUpdateInfoUrl = urlModel.VersionUpdateInfoUrl;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only a task that is still running is cancelled, and Wait blocks the UI thread until
            // the worker stops.
            if (!_worker.IsCanceled && !_worker.IsCompleted && !_worker.IsFaulted)
            {
                tokenSource.Cancel();
                _worker.Wait();
            }

            this.Close();
        }
        /// <summary>
        /// Can be called from the worker thread: each control change is posted with BeginInvoke off
        /// the UI thread, so the worker never waits on the UI. A blank caption leaves both the
        /// button text and its enabled state alone, so disableCancelButton only takes effect
        /// together with a caption.
        /// </summary>
        private void UpdateMessage(string message, string btnCaption, bool disableCancelButton = false)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                if (lblProgressInfo.InvokeRequired)
                {
                    lblProgressInfo.BeginInvoke((MethodInvoker)(() => lblProgressInfo.Text = message));
                }
                else
                {
                    lblProgressInfo.Text = message;
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                if (this.lstLog.InvokeRequired)
                {
                    this.lstLog.BeginInvoke((MethodInvoker)(() => this.lstLog.Items.Add(message)));
                }
                else
                {
                    this.lstLog.Items.Add(message);
                }
            }
            if (!string.IsNullOrWhiteSpace(btnCaption))
            {
                if (this.btnCancel.InvokeRequired)
                {
                    this.btnCancel.BeginInvoke((MethodInvoker)(() => this.btnCancel.Text = btnCaption));
                }
                else
                {
                    this.btnCancel.Text = btnCaption;
                }
            }
            if (!string.IsNullOrWhiteSpace(btnCaption))
            {
                if (this.btnCancel.InvokeRequired)
                {
                    this.btnCancel.BeginInvoke((MethodInvoker)(() => this.btnCancel.Enabled = !disableCancelButton));
                }
                else
                {
                    this.btnCancel.Enabled = !disableCancelButton;
                }
            }
        }
        private async void frmUpdate_Shown(object sender, EventArgs e)
        {
            var stage = new UpdateStageWorker();
            stage.OnUpdateMessage += UpdateMessage;

             _worker = System.Threading.Tasks.Task.Factory.StartNew(() => stage.UpdateProcess(_codeId, tokenSource.Token), tokenSource.Token);
            // Awaited, so the dialog paints each message and Cancel can be clicked meanwhile; a
            // faulted or cancelled task is not read and leaves the dialog open.
            await System.Threading.Tasks.Task.WhenAny(_worker);
            // Shown closes the dialog only on OK; the timer also handles Cancel, after a pause.
            if (_worker.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && _worker.Result == EndUpdateState.OK) this.Close();
        }

        private void tmrWorker_Tick(object sender, EventArgs e)
        {
            // The timer is enabled in the designer and can tick before Shown assigns _worker, so
            // null is checked first. Only Success or Cancel close the dialog. Any other result,
            // or a faulted or cancelled task, leaves the log open for reading.
            if (_worker != null && _worker.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                if (_worker.Result == EndUpdateState.OK || _worker.Result == EndUpdateState.Cancel)
                {
                    Activate();
                    // DoEvents lets pending posted messages paint before Sleep freezes the UI for
                    // two seconds, so the last lines can be read.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(2000);
                    Close();
                }
            }
        }

        private void lstLog_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Assumes about 150 characters per line, 18 pixels each: a 320-character entry gives
            // ceiling(2.13) = 3 lines, 54 pixels; an empty entry still gets 1 line.
            int lineCout = Math.Max(1, (int)Math.Ceiling(lstLog.Items[e.Index].ToString().Length / 150.0));
            e.ItemHeight = lineCout * 18;
        }

        private void lstLog_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // An empty list is drawn with index -1.
            if (e.Index < 0)
            {
                return;
            }
            using (var brush = new SolidBrush(e.ForeColor))
            {
                // Drawing into the Bounds rectangle wraps the text across the extra height that
                // MeasureItem gave the row.
                e.Graphics.DrawString(
                    lstLog.Items[e.Index].ToString(), e.Font, brush, e.Bounds
                    );
            }
        }
        #endregion
    }
}
