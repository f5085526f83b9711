/*
 * A login dialog that gathers a user ID and password, or signs in through an interactive Microsoft
 * identity (MSAL) flow, and hands the outcome to its caller through public fields. The constructor
 * builds the controls, creates the MSAL client, prefills the user ID last saved through
 * ConsoleRegistry, and sets up the proxy checkbox from stored settings. A normal login cleans up
 * and saves the user ID and the proxy choice before closing. The settings button closes with
 * OpenSystemSettings set. The external button fills UserID and Password from the token result and
 * sets IsExternalLogin.
 */
using VelbeRio.Core;
using Microsoft.Identity.Client;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    public class DlgLogin : Form
    {
        /// <summary>
        /// UserID and Password are filled by btnLogin_Click or btnExternalLogin_Click and read by
        /// the caller after the dialog closes; after an external login Password holds a token, not
        /// a typed password.
        /// </summary>
        public  string UserID;
        public  string Password;
        /// <summary>
        /// Set only by the settings button, which closes the dialog without a login, so the caller
        /// checks this flag to tell that case apart.
        /// </summary>
        public  bool OpenSystemSettings;
        public bool IsExternalLogin;

        private string restorePasswordUrl;
        private ConsoleRegistry _registry = new ConsoleRegistry();
        private IPublicClientApplication _pca;

        private IContainer components;
        private Button btnLogin;
        private Button btnCancel;
        private Label label1;
        private Label label2;
        private TextBox editUserID;
        private TextBox editPassword;
        private CheckBox chkUseProxy;
        private Button btnSettings;
        private ImageList imgList;
        private LinkLabel lnkForgotPassword;
        private Button btnExternalLogin;
        private GroupBox groupBox1;

        /// <summary>
        /// Stored through ConsoleRegistry so it outlives the dialog; a missing value reads as an
        /// empty string, so the constructor never puts null into the text box.
        /// </summary>
        private string LastUserID
        {
            get => _registry.TryGetValue<string>("LastUserID") ?? string.Empty;
            set => _registry.TrySetValue("LastUserID", value);
        }

        public DlgLogin()
        {
            InitializeComponent();
            InitializeMsalClient();

            editUserID.Text = LastUserID;

            // The box is shown only when a proxy is configured; its checked state comes from the
            // saved per-login choice, or from the general proxy setting when no choice is saved.
            chkUseProxy.Visible = EnableProxyBox();
            chkUseProxy.Checked = UseProxyIfAvailable();
            // Called directly because no TextChanged event fires for the empty password at
            // construction, so this sets the Login button's first enabled state.
            editPassword_TextChanged(this, EventArgs.Empty);
        }

        public void SetUserId(string userId)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                editUserID.Text = userId;
            }
        }

        public void SetRestorePasswordUrl(string url)
        {
            restorePasswordUrl = url;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            editUserID.Text = Regex.Replace(editUserID.Text, @"[^A-Za-z0-9-\._@]", "");
            UserID = editUserID.Text;
            // Saved before closing so the next DlgLogin prefills this ID.
            LastUserID = UserID;
            Password = editPassword.Text;

            // The user's choice is stored only when the box was shown; otherwise "N" is written,
            // so a later UseProxyIfAvailable returns false.
            if (chkUseProxy.Visible)
            {
                _registry.TrySetValue("UseProxyForLogin", chkUseProxy.Checked ? "Y" : "N");
                AppLogger.Info("Login: Proxy has been disabled");
            }
            else
            {
                _registry.TrySetValue("UseProxyForLogin", "N");
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// True when UseProxy is not "N" and either equals "PACFILE" or a non-blank
        /// localProxyServer exists; for example UseProxy missing and localProxyServer "host" gives
        /// true.
        /// </summary>
        private bool EnableProxyBox()
        {
            var useproxy = _registry.TryGetValue<string>(@"UseProxy");
            if ((useproxy != "N") && ((useproxy == @"PACFILE") || !String.IsNullOrWhiteSpace(_registry.TryGetValue<string>(@"localProxyServer"))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// "Y" gives true and any other non-empty saved value gives false; with nothing saved, a
        /// missing UseProxy counts as "N", so the result is false.
        /// </summary>
        private bool UseProxyIfAvailable()
        {
            string proxyForLogin = _registry.TryGetValue<string>("UseProxyForLogin");
            if (!string.IsNullOrEmpty(proxyForLogin))
            {
                return proxyForLogin == "Y";
            }
            return (_registry.TryGetValue<string>(@"UseProxy") ?? "N") != "N";
        }

        /// <summary>
        /// Applies the same filter as btnLogin_Click when focus leaves, so the user sees the
        /// cleaned ID before logging in.
        /// </summary>
        private void editUserID_Leave(object sender, EventArgs e)
        {
            editUserID.Text = Regex.Replace(editUserID.Text, @"[^A-Za-z0-9-\._@]", "");
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            OpenSystemSettings = true;
            Close();
        }

        /// <summary>
        /// With a prefilled user ID the cursor goes straight to the password field.
        /// </summary>
        private void DlgLogin_Shown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(editUserID.Text))
            {
                editUserID.Focus();
            }
            else
            {
                editPassword.Focus();
            }
        }

        private void editPassword_TextChanged(object sender, EventArgs e)
        {
            btnLogin.Enabled = !string.IsNullOrEmpty(editPassword.Text);
        }

        /// <summary>
        /// Starts a process with restorePasswordUrl as its file name, so SetRestorePasswordUrl has
        /// to be called before the link is used.
        /// </summary>
        private void lnkForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var process = new Process()
            {
                EnableRaisingEvents = false,
                StartInfo = { FileName = restorePasswordUrl}
            };
            process.Start();
        }

        /// <summary>
        /// The client ID comes from app settings, and the "common" authority lets accounts from any
        /// tenant sign in.
        /// </summary>
        private void InitializeMsalClient()
        {
            _pca = PublicClientApplicationBuilder
                .Create(ConfigurationManager.AppSettings["ida:ClientId"])
                .WithAuthority("https://login.microsoftonline.com/common/v2.0", true)
                .WithRedirectUri("https://login.microsoftonline.com/common/oauth2/nativeclient")
                .Build();
        }

        private async void btnExternalLogin_Click(object sender, EventArgs e)
        {
            // Interactive auth will bring an embedded UI (WebView) to pick an account
            // listed in the TokenCache (or OS) or authenticate a new account.

            try
            {
                // Moves the dialog off-screen during sign-in; it is never moved back, because both
                // the success path and the MsalException path close the dialog.
                this.Left = -10000;
                var accounts = await _pca.GetAccountsAsync();
                // The first cached account, or null when none exists, is only a hint;
                // Prompt.SelectAccount still shows the account picker.
                var firstAccount = accounts.FirstOrDefault();

                var authResult = await _pca.AcquireTokenInteractive(new[] { "User.Read" })
                    .WithUseEmbeddedWebView(true)
                    .WithAccount(firstAccount)
                    .WithPrompt(Prompt.SelectAccount)
                    .ExecuteAsync();

                UserID = authResult.Account.Username;
                IsExternalLogin = true;
                // A token from the tenant named in ida:TenantId yields the access token; any other
                // tenant yields the ID token.
                Password = authResult.TenantId == ConfigurationManager.AppSettings["ida:TenantId"] ? authResult.AccessToken : authResult.IdToken;

                Close();
                this.DialogResult = DialogResult.OK;
            }
            catch (MsalException ex)
            {
                // On failure the message is shown and the dialog closes with Cancel; UserID and
                // Password keep their earlier values.
                MessageBox.Show(ex.Message ?? "", "Authentication", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                this.DialogResult = DialogResult.Cancel;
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
        /// The Login button returns OK and is the AcceptButton, and Cancel returns Cancel and is
        /// the CancelButton, so Enter and Escape map to them; ControlBox is false, so the dialog
        /// can only be closed through its buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgLogin));
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.editUserID = new TextBox();
            this.editPassword = new TextBox();
            this.chkUseProxy = new CheckBox();
            this.btnSettings = new Button();
            this.imgList = new ImageList(this.components);
            this.lnkForgotPassword = new LinkLabel();
            this.btnExternalLogin = new Button();
            this.groupBox1 = new GroupBox();
            this.SuspendLayout();
            //
            // btnLogin
            //
            this.btnLogin.DialogResult = DialogResult.OK;
            this.btnLogin.Location = new Point(119, 145);
            this.btnLogin.Margin = new Padding(4);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(189, 33);
            this.btnLogin.TabIndex = 5;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(316, 145);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(67, 33);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(3, 46);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(119, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "User Name:";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(3, 85);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(108, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password:";
            //
            // editUserID
            //
            this.editUserID.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.editUserID.Location = new Point(119, 37);
            this.editUserID.Margin = new Padding(4);
            this.editUserID.Name = "editUserID";
            this.editUserID.Size = new Size(263, 32);
            this.editUserID.TabIndex = 1;
            this.editUserID.Leave += new EventHandler(this.editUserID_Leave);
            //
            // editPassword
            //
            this.editPassword.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.editPassword.Location = new Point(119, 76);
            this.editPassword.Margin = new Padding(4);
            this.editPassword.Name = "editPassword";
            this.editPassword.PasswordChar = '*';
            this.editPassword.Size = new Size(263, 32);
            this.editPassword.TabIndex = 3;
            this.editPassword.UseSystemPasswordChar = true;
            this.editPassword.TextChanged += new EventHandler(this.editPassword_TextChanged);
            //
            // chkUseProxy
            //
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.Location = new Point(119, 117);
            this.chkUseProxy.Margin = new Padding(4);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new Size(208, 20);
            this.chkUseProxy.TabIndex = 4;
            this.chkUseProxy.Text = "Login using the PROXY server";
            this.chkUseProxy.UseVisualStyleBackColor = true;
            //
            // btnSettings
            //
            this.btnSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatStyle = FlatStyle.Flat;
            this.btnSettings.ImageIndex = 0;
            this.btnSettings.ImageList = this.imgList;
            this.btnSettings.Location = new Point(16, 119);
            this.btnSettings.Margin = new Padding(4);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new Size(64, 59);
            this.btnSettings.TabIndex = 7;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
            //
            // imgList
            //
            this.imgList.ImageStream = ((ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = Color.Transparent;
            this.imgList.Images.SetKeyName(0, "settings-icon.png");
            //
            // lnkForgotPassword
            //
            this.lnkForgotPassword.AutoSize = true;
            this.lnkForgotPassword.Location = new Point(293, 119);
            this.lnkForgotPassword.Name = "lnkForgotPassword";
            this.lnkForgotPassword.Size = new Size(116, 16);
            this.lnkForgotPassword.TabIndex = 9;
            this.lnkForgotPassword.TabStop = true;
            this.lnkForgotPassword.Text = "Forgot Password?";
            this.lnkForgotPassword.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkForgotPassword_LinkClicked);
            //
            // btnExternalLogin
            //
            this.btnExternalLogin.Location = new Point(12, 215);
            this.btnExternalLogin.Name = "btnExternalLogin";
            this.btnExternalLogin.Size = new Size(370, 33);
            this.btnExternalLogin.TabIndex = 10;
            this.btnExternalLogin.Text = "Sign in with a Microsoft Entra ID";
            this.btnExternalLogin.UseVisualStyleBackColor = true;
            this.btnExternalLogin.Click += new EventHandler(this.btnExternalLogin_Click);
            //
            // groupBox1
            //
            this.groupBox1.BackColor = Color.Silver;
            this.groupBox1.Location = new Point(12, 194);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(375, 2);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " ";
            //
            // DlgLogin
            //
            this.AcceptButton = this.btnLogin;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Gainsboro;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(399, 263);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnExternalLogin);
            this.Controls.Add(this.lnkForgotPassword);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.chkUseProxy);
            this.Controls.Add(this.editPassword);
            this.Controls.Add(this.editUserID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnLogin);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.TopMost = true;
            this.Shown += new EventHandler(this.DlgLogin_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
