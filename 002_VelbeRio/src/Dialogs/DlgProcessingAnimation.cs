/*
 * A modal wait dialog whose progress bar fills over about Seconds seconds and then closes itself.
 * The constructor sets the title, description and duration, and a 100 ms timer interval. ShowView
 * resets the bar, raises Maximum so a step is at least 1, starts the timer and blocks in
 * ShowDialog. Each tick adds a fixed step until the next step would reach Maximum, then stops the
 * timer and closes. CloseView can close the dialog earlier.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    public class DlgProcessingAnimation : Form
    {
        /// <summary>
        /// DurationValue divides by Seconds * 10, so this must be above zero before ShowView; the
        /// parameterless constructor leaves it at 0.
        /// </summary>
        public int Seconds;

        private IContainer components;
        private Timer timer;
        protected ProgressBar progressBar;
        protected Label lblDescription;

        public DlgProcessingAnimation()
        {
            InitializeComponent();
        }

        public DlgProcessingAnimation(string title, string description, int seconds)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            Seconds = seconds;
            timer.Interval = 100;
            timer.Enabled = false;

            this.Text = title;
            lblDescription.Text = description;
        }

        /// <summary>
        /// Calculate ProgressBar.Value modification every 0.1 s
        /// </summary>
        /// <returns>ProgressBar.Value modification</returns>
        private int DurationValue()
        {
            // With the default Maximum of 100 and Seconds = 5, the step is 100 / 50 = 2 per 100 ms
            // tick. ShowView raises Maximum to Seconds * 10 when it is less, so the step is never 0.
            return progressBar.Maximum / (Seconds*10);
        }

        public virtual void ShowView(IWin32Window owner = null)
        {
            // The timer is started before ShowDialog because ShowDialog does not return until the
            // dialog closes.
            timer.Enabled = true;
            progressBar.Value = 0;
            // Integer steps make the duration approximate: with Seconds = 7, Maximum stays 100 and
            // the step is 100 / 70 = 1, so the dialog closes after 100 ticks, about 10 s rather
            // than 7.
            progressBar.Maximum = Math.Max(progressBar.Maximum, Seconds * 10);
            ShowDialog(owner);
        }

        public void CloseView()
        {
            Close();
        }

        private void DlgProcessingAnimation_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The sum is checked before it is assigned, so Value is never set at or past Maximum; the
        /// dialog closes at that point instead.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            var newValue = progressBar.Value + DurationValue();
            if (newValue >= progressBar.Maximum)
            {
                timer.Enabled = false;
                Close();
            }
            else
            {
                progressBar.Value = progressBar.Value + DurationValue();
                progressBar.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The progress bar starts at 50 here, but ShowView resets it to 0 before the dialog
        /// appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgProcessingAnimation));
            this.progressBar = new ProgressBar();
            this.lblDescription = new Label();
            this.timer = new Timer(this.components);
            this.SuspendLayout();
            //
            // progressBar
            //
            this.progressBar.BackColor = SystemColors.ControlText;
            this.progressBar.ForeColor = Color.DodgerBlue;
            this.progressBar.Location = new Point(48, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(265, 15);
            this.progressBar.TabIndex = 0;
            this.progressBar.Value = 50;
            //
            // lblDescription
            //
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(23, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(61, 13);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "Please wait";
            //
            // timer
            //
            this.timer.Tick += new EventHandler(this.timer_Tick);
            //
            // DlgProcessingAnimation
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(377, 102);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new Size(383, 131);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(383, 131);
            this.Name = "DlgProcessingAnimation";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Processing...";
            this.Load += new EventHandler(this.DlgProcessingAnimation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
