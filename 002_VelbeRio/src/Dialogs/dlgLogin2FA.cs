/*
 * Modal prompt for the one-time code from an authenticator app; Enter acts as OK and Escape as
 * Cancel through AcceptButton and CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// Asks for the current code of the user's authenticator app. The caller reads TwoFactorCode
    /// after OK.
    /// </summary>
    public class dlgLogin2FA : Form
    {
        /// <summary>
        /// Public so the caller can read Text after OK; the box accepts up to seven characters.
        /// </summary>
        public TextBox TwoFactorCode;
        private Label lblPrompt;
        private Button btnOK;
        private Button btnCancel;

        public dlgLogin2FA()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.TwoFactorCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblPrompt
            //
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new Point(12, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Enter the 6-digit code from your authenticator app:";
            //
            // TwoFactorCode
            //
            this.TwoFactorCode.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.TwoFactorCode.Location = new Point(12, 40);
            this.TwoFactorCode.MaxLength = 7;
            this.TwoFactorCode.Name = "TwoFactorCode";
            this.TwoFactorCode.Size = new Size(150, 32);
            this.TwoFactorCode.TabIndex = 1;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(196, 85);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(277, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // dlgLogin2FA
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Gainsboro;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(364, 125);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.TwoFactorCode);
            this.Controls.Add(this.lblPrompt);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgLogin2FA";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Two-factor authentication";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
