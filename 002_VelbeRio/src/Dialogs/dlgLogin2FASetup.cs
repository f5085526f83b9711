using OtpNet;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// Two-factor setup: makes a new TOTP secret, shows it with an otpauth:// link for the
    /// authenticator app, and asks for the first code. The caller sends both the code and the
    /// secret (txtTwoFactorCode, txtTwoFactorSecret) so the server can register the secret.
    /// </summary>
    public class dlgLogin2FASetup : Form
    {
        public TextBox txtTwoFactorCode;
        public TextBox txtTwoFactorSecret;
        private TextBox txtLink;
        private Label lblInfo;
        private Label lblSecret;
        private Label lblLink;
        private Label lblCode;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The account name shown in the authenticator app; sets the link.
        /// </summary>
        public string Username
        {
            set
            {
                txtLink.Text = string.Format("otpauth://totp/{0}:{1}?secret={2}&issuer={0}",
                    Uri.EscapeDataString(Application.ProductName), Uri.EscapeDataString(value ?? ""), txtTwoFactorSecret.Text);
            }
        }

        public dlgLogin2FASetup()
        {
            InitializeComponent();

            // 20 random bytes (160 bits), the key size RFC 4226 recommends for HMAC-SHA1.
            txtTwoFactorSecret.Text = Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(20));
            // Builds the first link with an empty account name so the link box is filled before
            // the caller sets the real user.
            Username = "";
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lblSecret = new Label();
            this.txtTwoFactorSecret = new TextBox();
            this.lblLink = new Label();
            this.txtLink = new TextBox();
            this.lblCode = new Label();
            this.txtTwoFactorCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblInfo
            //
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(440, 36);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Two-factor authentication is required. Add this key to your authenticator app (type it in or open the link), then enter the code it shows.";
            //
            // lblSecret
            //
            this.lblSecret.AutoSize = true;
            this.lblSecret.Location = new Point(12, 60);
            this.lblSecret.Name = "lblSecret";
            this.lblSecret.TabIndex = 1;
            this.lblSecret.Text = "Key:";
            //
            // txtTwoFactorSecret
            //
            this.txtTwoFactorSecret.Font = new Font("Courier New", 10F, FontStyle.Bold);
            this.txtTwoFactorSecret.Location = new Point(70, 57);
            this.txtTwoFactorSecret.Name = "txtTwoFactorSecret";
            this.txtTwoFactorSecret.ReadOnly = true;
            this.txtTwoFactorSecret.Size = new Size(382, 24);
            this.txtTwoFactorSecret.TabIndex = 2;
            this.txtTwoFactorSecret.TabStop = false;
            //
            // lblLink
            //
            this.lblLink.AutoSize = true;
            this.lblLink.Location = new Point(12, 92);
            this.lblLink.Name = "lblLink";
            this.lblLink.TabIndex = 3;
            this.lblLink.Text = "Link:";
            //
            // txtLink
            //
            this.txtLink.Location = new Point(70, 89);
            this.txtLink.Name = "txtLink";
            this.txtLink.ReadOnly = true;
            this.txtLink.Size = new Size(382, 24);
            this.txtLink.TabIndex = 4;
            this.txtLink.TabStop = false;
            //
            // lblCode
            //
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new Point(12, 130);
            this.lblCode.Name = "lblCode";
            this.lblCode.TabIndex = 5;
            this.lblCode.Text = "Code:";
            //
            // txtTwoFactorCode
            //
            this.txtTwoFactorCode.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.txtTwoFactorCode.Location = new Point(70, 124);
            this.txtTwoFactorCode.MaxLength = 7;
            this.txtTwoFactorCode.Name = "txtTwoFactorCode";
            this.txtTwoFactorCode.Size = new Size(150, 32);
            this.txtTwoFactorCode.TabIndex = 6;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(296, 170);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(377, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 28);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // dlgLogin2FASetup
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Gainsboro;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(464, 210);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtTwoFactorCode);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.txtLink);
            this.Controls.Add(this.lblLink);
            this.Controls.Add(this.txtTwoFactorSecret);
            this.Controls.Add(this.lblSecret);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgLogin2FASetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Two-factor authentication setup";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
