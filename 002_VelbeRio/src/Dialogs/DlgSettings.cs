/*
 * A modal settings form whose public fields carry values in and out. ShowDialog copies the
 * caller's values into both the fields and the controls, then shows the form. On OK, btnOK_Click
 * reads the controls back into the fields, writes everything through SaveToRegistry, reloads the
 * proxy from the registry and may switch logging on. Five browse buttons share one handler that
 * finds its text box through the button's Tag. The Custom proxy radio button enables or disables
 * the four proxy text boxes.
 */
using VelbeRio.Core;
using VelbeRio.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// Settings dialog. On OK it stores every value in the console registry under the names the
    /// rest of the program reads back, then the caller copies the result properties into the model.
    /// On Cancel nothing is stored and the properties keep the values passed in.
    /// </summary>
    public class DlgSettings : Form
    {
        /// <summary>
        /// These fields are filled twice: by ShowDialog on entry, and again from the controls in
        /// btnOK_Click.
        /// </summary>
        public bool ShowDualPane;
        public StartupViewEnum StartupView;
        public bool LogEnabled;
        public string LocalMasterFolder;
        public string LocalFleetFolder;
        public string LocalACFolder;
        public string LocalTypeFolder;
        public string LocalFlightFolder;
        public string PrimaryServerDomainName;
        public string WebDavServerDomainName;
        public string PreviewServerDomainName;
        /// <summary>
        /// On OK this holds a fresh object from ProxyHelper.LoadFromReg rather than one built from
        /// the text boxes.
        /// </summary>
        public AppProxy CurrentProxy;

        /// <summary>
        /// Created with the form, and written only when SaveToRegistry runs from OK.
        /// </summary>
        private ConsoleRegistry _registry = new ConsoleRegistry();

        private GroupBox grpFolders;
        private Label lblMasterFolder;
        private TextBox txtMasterFolder;
        private Button btnBrowseMaster;
        private Label lblFleetFolder;
        private TextBox txtFleetFolder;
        private Button btnBrowseFleet;
        private Label lblAircraftFolder;
        private TextBox txtAircraftFolder;
        private Button btnBrowseAircraft;
        private Label lblTypeFolder;
        private TextBox txtTypeFolder;
        private Button btnBrowseType;
        private Label lblFlightFolder;
        private TextBox txtFlightFolder;
        private Button btnBrowseFlight;
        private GroupBox grpProxy;
        private RadioButton rbProxyNone;
        private RadioButton rbProxySystem;
        private RadioButton rbProxyCustom;
        private Label lblProxyServer;
        private TextBox txtProxyServer;
        private Label lblProxyPort;
        private TextBox txtProxyPort;
        private Label lblProxyLogin;
        private TextBox txtProxyLogin;
        private Label lblProxyPassword;
        private TextBox txtProxyPassword;
        private GroupBox grpServers;
        private Label lblPrimaryServer;
        private ComboBox cbPrimaryServer;
        private Label lblWebDavServer;
        private ComboBox cbWebDavServer;
        private Label lblPreviewServer;
        private ComboBox cbPreviewServer;
        private GroupBox grpView;
        private CheckBox chkDualPane;
        private CheckBox chkLogEnabled;
        private Label lblStartupView;
        private ComboBox cbStartupView;
        private Button btnOK;
        private Button btnCancel;

        public DlgSettings()
        {
            InitializeComponent();

            // The enum values are added boxed, so SelectedItem can be cast straight back to
            // StartupViewEnum in btnOK_Click.
            cbStartupView.Items.AddRange(Enum.GetValues(typeof(StartupViewEnum)).Cast<object>().ToArray());
            // Each server box offers two listed names, but it keeps the default editable style, so
            // a typed domain name is also accepted and read back through Text.
            cbPrimaryServer.Items.AddRange(new object[] { ServerModelWrapper.DefaultPrimaryServerDomainName, ServerModelWrapper.AlternatePrimaryServerDomainName });
            cbWebDavServer.Items.AddRange(new object[] { ServerModelWrapper.DefaultWebDavServerDomainName, ServerModelWrapper.AlternateWebDavServerDomainName });
            cbPreviewServer.Items.AddRange(new object[] { ServerModelWrapper.DefaultPreviewServerDomainName, ServerModelWrapper.AlternatePreviewServerDomainName });
        }

        /// <summary>
        /// Fills the controls from the current settings and shows the dialog. The aircraft list is
        /// taken for the caller's signature; no setting here depends on it.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string localMasterFolder, string localFleetFolder, string localAircraftFolder,
            string localTypeFolder, string localFlightFolder, AppProxy currentProxy, bool showDualPane, StartupViewEnum startupView,
            bool logEnabled, string primaryServerDomainName, string webDavServerDomainName, string previewServerDomainName,
            List<string[]> aircraftList)
        {
            // The chained assignment sets the result field and the text box to the same incoming
            // value.
            LocalMasterFolder = txtMasterFolder.Text = localMasterFolder;
            LocalFleetFolder = txtFleetFolder.Text = localFleetFolder;
            LocalACFolder = txtAircraftFolder.Text = localAircraftFolder;
            LocalTypeFolder = txtTypeFolder.Text = localTypeFolder;
            LocalFlightFolder = txtFlightFolder.Text = localFlightFolder;

            CurrentProxy = currentProxy;
            // A null proxy is treated as no proxy, so the None button is checked and the text
            // boxes below become empty.
            ProxyType proxyType = currentProxy?.ProxyType ?? ProxyType.None;
            rbProxyNone.Checked = proxyType == ProxyType.None;
            rbProxySystem.Checked = proxyType == ProxyType.System;
            rbProxyCustom.Checked = proxyType == ProxyType.Custom;
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged. Otherwise, for a non-custom proxy, the proxy text boxes would keep
            // their default enabled state.
            rbProxyCustom_CheckedChanged(this, EventArgs.Empty);
            txtProxyServer.Text = currentProxy?.Server;
            txtProxyPort.Text = currentProxy?.Port;
            txtProxyLogin.Text = currentProxy?.Login;
            txtProxyPassword.Text = currentProxy?.Password;

            ShowDualPane = chkDualPane.Checked = showDualPane;
            StartupView = startupView;
            cbStartupView.SelectedItem = startupView;
            LogEnabled = chkLogEnabled.Checked = logEnabled;

            // Setting Text rather than SelectedItem keeps a domain name that is not one of the two
            // listed entries.
            PrimaryServerDomainName = cbPrimaryServer.Text = primaryServerDomainName;
            WebDavServerDomainName = cbWebDavServer.Text = webDavServerDomainName;
            PreviewServerDomainName = cbPreviewServer.Text = previewServerDomainName;

            return ShowDialog(owner);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Folder paths are trimmed but not checked for existence, and an empty box is stored
            // as an empty string.
            LocalMasterFolder = txtMasterFolder.Text.Trim();
            LocalFleetFolder = txtFleetFolder.Text.Trim();
            LocalACFolder = txtAircraftFolder.Text.Trim();
            LocalTypeFolder = txtTypeFolder.Text.Trim();
            LocalFlightFolder = txtFlightFolder.Text.Trim();
            ShowDualPane = chkDualPane.Checked;
            // A stored number outside the list selects nothing and is kept as it was.
            if (cbStartupView.SelectedItem != null)
            {
                // The cast is safe because the list holds only boxed StartupViewEnum values, and
                // DropDownList style blocks free text.
                StartupView = (StartupViewEnum)cbStartupView.SelectedItem;
            }
            LogEnabled = chkLogEnabled.Checked;
            PrimaryServerDomainName = cbPrimaryServer.Text.Trim();
            WebDavServerDomainName = cbWebDavServer.Text.Trim();
            PreviewServerDomainName = cbPreviewServer.Text.Trim();

            SaveToRegistry();

            // Read back the way the start and the login read it, so the model gets the same
            // proxy as after a restart (UseProxy still follows the login dialog's choice).
            CurrentProxy = ProxyHelper.LoadFromReg();
            // The stored flag is read only once at start; switching it on here takes effect now.
            if (LogEnabled)
            {
                AppLogger.EnableLogging();
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Value names and formats as read by CommandLogin (folders, servers), the main view
        /// (DualPaneView "DoublePane", StartupView number, LogEnabled bool text), AppLogger, DlgLogin
        /// and ProxyHelper (UseProxy "N" / "PACFILE" / "Y" and the localProxy* values).
        /// </summary>
        private void SaveToRegistry()
        {
            _registry.TrySetValue("localMasterFolder", LocalMasterFolder);
            _registry.TrySetValue("localFleetFolder", LocalFleetFolder);
            _registry.TrySetValue("localAircraftFolder", LocalACFolder);
            _registry.TrySetValue("localTypeFolder", LocalTypeFolder);
            _registry.TrySetValue("localFlightFolder", LocalFlightFolder);
            _registry.TrySetValue("PrimaryServerDomainName", PrimaryServerDomainName);
            _registry.TrySetValue("WebDavServerDomainName", WebDavServerDomainName);
            _registry.TrySetValue("PreviewServerDomainName", PreviewServerDomainName);
            _registry.TrySetValue("DualPaneView", ShowDualPane ? "DoublePane" : "SinglePane");
            // The enum is stored as its integer value, not its name.
            _registry.TrySetValue("StartupView", (int)StartupView);
            // bool.ToString writes "True" or "False".
            _registry.TrySetValue("LogEnabled", LogEnabled.ToString());
            // If None is checked the value is "N", else if System is checked it is "PACFILE",
            // otherwise it is "Y". This includes the case where, somehow, no radio button is
            // checked.
            _registry.TrySetValue("UseProxy", rbProxyNone.Checked ? "N" : rbProxySystem.Checked ? "PACFILE" : "Y");
            // The proxy text is saved whatever mode is chosen, so switching back to Custom later
            // finds the earlier server, port and login.
            _registry.TrySetValue("localProxyServer", txtProxyServer.Text.Trim());
            _registry.TrySetValue("localProxyPort", txtProxyPort.Text.Trim());
            _registry.TrySetValue("localProxyLogin", txtProxyLogin.Text.Trim());
            // Unlike the other values, the password is stored exactly as typed, so leading or
            // trailing spaces are kept.
            _registry.TrySetValue("localProxyPassword", txtProxyPassword.Text);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Each browse button's Tag is set in InitializeComponent to the text box on its row. A
            // button without such a Tag would fail this cast.
            TextBox target = (TextBox)((Button)sender).Tag;
            // The dialog starts at the folder already in the box. Cancelling it leaves the text
            // unchanged.
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = target.Text })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    target.Text = dlg.SelectedPath;
                }
            }
        }

        private void rbProxyCustom_CheckedChanged(object sender, EventArgs e)
        {
            // The four proxy boxes are editable only while Custom is selected. Their text is kept
            // when they are disabled.
            txtProxyServer.Enabled = txtProxyPort.Enabled = txtProxyLogin.Enabled = txtProxyPassword.Enabled = rbProxyCustom.Checked;
        }

        /// <summary>
        /// The layout is built in code. Folder rows are spaced 30 pixels apart, and the tab order
        /// follows the TabIndex values 0 to 41. AcceptButton makes Enter act as OK, which runs
        /// btnOK_Click. CancelButton and btnCancel's DialogResult close the form without any
        /// handler, so nothing is saved on Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpFolders = new GroupBox();
            this.lblMasterFolder = new Label();
            this.txtMasterFolder = new TextBox();
            this.btnBrowseMaster = new Button();
            this.lblFleetFolder = new Label();
            this.txtFleetFolder = new TextBox();
            this.btnBrowseFleet = new Button();
            this.lblAircraftFolder = new Label();
            this.txtAircraftFolder = new TextBox();
            this.btnBrowseAircraft = new Button();
            this.lblTypeFolder = new Label();
            this.txtTypeFolder = new TextBox();
            this.btnBrowseType = new Button();
            this.lblFlightFolder = new Label();
            this.txtFlightFolder = new TextBox();
            this.btnBrowseFlight = new Button();
            this.grpProxy = new GroupBox();
            this.rbProxyNone = new RadioButton();
            this.rbProxySystem = new RadioButton();
            this.rbProxyCustom = new RadioButton();
            this.lblProxyServer = new Label();
            this.txtProxyServer = new TextBox();
            this.lblProxyPort = new Label();
            this.txtProxyPort = new TextBox();
            this.lblProxyLogin = new Label();
            this.txtProxyLogin = new TextBox();
            this.lblProxyPassword = new Label();
            this.txtProxyPassword = new TextBox();
            this.grpServers = new GroupBox();
            this.lblPrimaryServer = new Label();
            this.cbPrimaryServer = new ComboBox();
            this.lblWebDavServer = new Label();
            this.cbWebDavServer = new ComboBox();
            this.lblPreviewServer = new Label();
            this.cbPreviewServer = new ComboBox();
            this.grpView = new GroupBox();
            this.chkDualPane = new CheckBox();
            this.chkLogEnabled = new CheckBox();
            this.lblStartupView = new Label();
            this.cbStartupView = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpFolders.SuspendLayout();
            this.grpProxy.SuspendLayout();
            this.grpServers.SuspendLayout();
            this.grpView.SuspendLayout();
            this.SuspendLayout();
            //
            // grpFolders
            //
            this.grpFolders.Controls.Add(this.lblMasterFolder);
            this.grpFolders.Controls.Add(this.txtMasterFolder);
            this.grpFolders.Controls.Add(this.btnBrowseMaster);
            this.grpFolders.Controls.Add(this.lblFleetFolder);
            this.grpFolders.Controls.Add(this.txtFleetFolder);
            this.grpFolders.Controls.Add(this.btnBrowseFleet);
            this.grpFolders.Controls.Add(this.lblAircraftFolder);
            this.grpFolders.Controls.Add(this.txtAircraftFolder);
            this.grpFolders.Controls.Add(this.btnBrowseAircraft);
            this.grpFolders.Controls.Add(this.lblTypeFolder);
            this.grpFolders.Controls.Add(this.txtTypeFolder);
            this.grpFolders.Controls.Add(this.btnBrowseType);
            this.grpFolders.Controls.Add(this.lblFlightFolder);
            this.grpFolders.Controls.Add(this.txtFlightFolder);
            this.grpFolders.Controls.Add(this.btnBrowseFlight);
            this.grpFolders.Location = new Point(12, 12);
            this.grpFolders.Name = "grpFolders";
            this.grpFolders.Size = new Size(536, 180);
            this.grpFolders.TabIndex = 0;
            this.grpFolders.Text = "Local folders";
            //
            // lblMasterFolder
            //
            this.lblMasterFolder.AutoSize = true;
            this.lblMasterFolder.Location = new Point(10, 28);
            this.lblMasterFolder.Name = "lblMasterFolder";
            this.lblMasterFolder.TabIndex = 1;
            this.lblMasterFolder.Text = "Master folder:";
            //
            // txtMasterFolder
            //
            this.txtMasterFolder.Location = new Point(125, 25);
            this.txtMasterFolder.Name = "txtMasterFolder";
            this.txtMasterFolder.Size = new Size(360, 23);
            this.txtMasterFolder.TabIndex = 2;
            //
            // btnBrowseMaster
            //
            this.btnBrowseMaster.Location = new Point(490, 24);
            this.btnBrowseMaster.Name = "btnBrowseMaster";
            this.btnBrowseMaster.Size = new Size(35, 25);
            this.btnBrowseMaster.TabIndex = 3;
            this.btnBrowseMaster.Tag = this.txtMasterFolder;
            this.btnBrowseMaster.Text = "...";
            this.btnBrowseMaster.UseVisualStyleBackColor = true;
            this.btnBrowseMaster.Click += new EventHandler(this.btnBrowse_Click);
            //
            // lblFleetFolder
            //
            this.lblFleetFolder.AutoSize = true;
            this.lblFleetFolder.Location = new Point(10, 58);
            this.lblFleetFolder.Name = "lblFleetFolder";
            this.lblFleetFolder.TabIndex = 4;
            this.lblFleetFolder.Text = "Fleet folder:";
            //
            // txtFleetFolder
            //
            this.txtFleetFolder.Location = new Point(125, 55);
            this.txtFleetFolder.Name = "txtFleetFolder";
            this.txtFleetFolder.Size = new Size(360, 23);
            this.txtFleetFolder.TabIndex = 5;
            //
            // btnBrowseFleet
            //
            this.btnBrowseFleet.Location = new Point(490, 54);
            this.btnBrowseFleet.Name = "btnBrowseFleet";
            this.btnBrowseFleet.Size = new Size(35, 25);
            this.btnBrowseFleet.TabIndex = 6;
            this.btnBrowseFleet.Tag = this.txtFleetFolder;
            this.btnBrowseFleet.Text = "...";
            this.btnBrowseFleet.UseVisualStyleBackColor = true;
            this.btnBrowseFleet.Click += new EventHandler(this.btnBrowse_Click);
            //
            // lblAircraftFolder
            //
            this.lblAircraftFolder.AutoSize = true;
            this.lblAircraftFolder.Location = new Point(10, 88);
            this.lblAircraftFolder.Name = "lblAircraftFolder";
            this.lblAircraftFolder.TabIndex = 7;
            this.lblAircraftFolder.Text = "Aircraft folder:";
            //
            // txtAircraftFolder
            //
            this.txtAircraftFolder.Location = new Point(125, 85);
            this.txtAircraftFolder.Name = "txtAircraftFolder";
            this.txtAircraftFolder.Size = new Size(360, 23);
            this.txtAircraftFolder.TabIndex = 8;
            //
            // btnBrowseAircraft
            //
            this.btnBrowseAircraft.Location = new Point(490, 84);
            this.btnBrowseAircraft.Name = "btnBrowseAircraft";
            this.btnBrowseAircraft.Size = new Size(35, 25);
            this.btnBrowseAircraft.TabIndex = 9;
            this.btnBrowseAircraft.Tag = this.txtAircraftFolder;
            this.btnBrowseAircraft.Text = "...";
            this.btnBrowseAircraft.UseVisualStyleBackColor = true;
            this.btnBrowseAircraft.Click += new EventHandler(this.btnBrowse_Click);
            //
            // lblTypeFolder
            //
            this.lblTypeFolder.AutoSize = true;
            this.lblTypeFolder.Location = new Point(10, 118);
            this.lblTypeFolder.Name = "lblTypeFolder";
            this.lblTypeFolder.TabIndex = 10;
            this.lblTypeFolder.Text = "Type folder:";
            //
            // txtTypeFolder
            //
            this.txtTypeFolder.Location = new Point(125, 115);
            this.txtTypeFolder.Name = "txtTypeFolder";
            this.txtTypeFolder.Size = new Size(360, 23);
            this.txtTypeFolder.TabIndex = 11;
            //
            // btnBrowseType
            //
            this.btnBrowseType.Location = new Point(490, 114);
            this.btnBrowseType.Name = "btnBrowseType";
            this.btnBrowseType.Size = new Size(35, 25);
            this.btnBrowseType.TabIndex = 12;
            this.btnBrowseType.Tag = this.txtTypeFolder;
            this.btnBrowseType.Text = "...";
            this.btnBrowseType.UseVisualStyleBackColor = true;
            this.btnBrowseType.Click += new EventHandler(this.btnBrowse_Click);
            //
            // lblFlightFolder
            //
            this.lblFlightFolder.AutoSize = true;
            this.lblFlightFolder.Location = new Point(10, 148);
            this.lblFlightFolder.Name = "lblFlightFolder";
            this.lblFlightFolder.TabIndex = 13;
            this.lblFlightFolder.Text = "Flight folder:";
            //
            // txtFlightFolder
            //
            this.txtFlightFolder.Location = new Point(125, 145);
            this.txtFlightFolder.Name = "txtFlightFolder";
            this.txtFlightFolder.Size = new Size(360, 23);
            this.txtFlightFolder.TabIndex = 14;
            //
            // btnBrowseFlight
            //
            this.btnBrowseFlight.Location = new Point(490, 144);
            this.btnBrowseFlight.Name = "btnBrowseFlight";
            this.btnBrowseFlight.Size = new Size(35, 25);
            this.btnBrowseFlight.TabIndex = 15;
            this.btnBrowseFlight.Tag = this.txtFlightFolder;
            this.btnBrowseFlight.Text = "...";
            this.btnBrowseFlight.UseVisualStyleBackColor = true;
            this.btnBrowseFlight.Click += new EventHandler(this.btnBrowse_Click);
            //
            // grpProxy
            //
            this.grpProxy.Controls.Add(this.rbProxyNone);
            this.grpProxy.Controls.Add(this.rbProxySystem);
            this.grpProxy.Controls.Add(this.rbProxyCustom);
            this.grpProxy.Controls.Add(this.lblProxyServer);
            this.grpProxy.Controls.Add(this.txtProxyServer);
            this.grpProxy.Controls.Add(this.lblProxyPort);
            this.grpProxy.Controls.Add(this.txtProxyPort);
            this.grpProxy.Controls.Add(this.lblProxyLogin);
            this.grpProxy.Controls.Add(this.txtProxyLogin);
            this.grpProxy.Controls.Add(this.lblProxyPassword);
            this.grpProxy.Controls.Add(this.txtProxyPassword);
            this.grpProxy.Location = new Point(12, 198);
            this.grpProxy.Name = "grpProxy";
            this.grpProxy.Size = new Size(536, 120);
            this.grpProxy.TabIndex = 16;
            this.grpProxy.Text = "Proxy";
            //
            // rbProxyNone
            //
            this.rbProxyNone.AutoSize = true;
            this.rbProxyNone.Location = new Point(10, 22);
            this.rbProxyNone.Name = "rbProxyNone";
            this.rbProxyNone.TabIndex = 17;
            this.rbProxyNone.Text = "No proxy";
            this.rbProxyNone.UseVisualStyleBackColor = true;
            //
            // rbProxySystem
            //
            this.rbProxySystem.AutoSize = true;
            this.rbProxySystem.Location = new Point(125, 22);
            this.rbProxySystem.Name = "rbProxySystem";
            this.rbProxySystem.TabIndex = 18;
            this.rbProxySystem.Text = "System proxy (PAC file)";
            this.rbProxySystem.UseVisualStyleBackColor = true;
            //
            // rbProxyCustom
            //
            this.rbProxyCustom.AutoSize = true;
            this.rbProxyCustom.Location = new Point(330, 22);
            this.rbProxyCustom.Name = "rbProxyCustom";
            this.rbProxyCustom.TabIndex = 19;
            this.rbProxyCustom.Text = "Custom proxy";
            this.rbProxyCustom.UseVisualStyleBackColor = true;
            this.rbProxyCustom.CheckedChanged += new EventHandler(this.rbProxyCustom_CheckedChanged);
            //
            // lblProxyServer
            //
            this.lblProxyServer.AutoSize = true;
            this.lblProxyServer.Location = new Point(10, 55);
            this.lblProxyServer.Name = "lblProxyServer";
            this.lblProxyServer.TabIndex = 20;
            this.lblProxyServer.Text = "Server:";
            //
            // txtProxyServer
            //
            this.txtProxyServer.Location = new Point(125, 52);
            this.txtProxyServer.Name = "txtProxyServer";
            this.txtProxyServer.Size = new Size(235, 23);
            this.txtProxyServer.TabIndex = 21;
            //
            // lblProxyPort
            //
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new Point(370, 55);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.TabIndex = 22;
            this.lblProxyPort.Text = "Port:";
            //
            // txtProxyPort
            //
            this.txtProxyPort.Location = new Point(410, 52);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new Size(115, 23);
            this.txtProxyPort.TabIndex = 23;
            //
            // lblProxyLogin
            //
            this.lblProxyLogin.AutoSize = true;
            this.lblProxyLogin.Location = new Point(10, 88);
            this.lblProxyLogin.Name = "lblProxyLogin";
            this.lblProxyLogin.TabIndex = 24;
            this.lblProxyLogin.Text = "Login:";
            //
            // txtProxyLogin
            //
            this.txtProxyLogin.Location = new Point(125, 85);
            this.txtProxyLogin.Name = "txtProxyLogin";
            this.txtProxyLogin.Size = new Size(150, 23);
            this.txtProxyLogin.TabIndex = 25;
            //
            // lblProxyPassword
            //
            this.lblProxyPassword.AutoSize = true;
            this.lblProxyPassword.Location = new Point(285, 88);
            this.lblProxyPassword.Name = "lblProxyPassword";
            this.lblProxyPassword.TabIndex = 26;
            this.lblProxyPassword.Text = "Password:";
            //
            // txtProxyPassword
            //
            this.txtProxyPassword.Location = new Point(360, 85);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.Size = new Size(165, 23);
            this.txtProxyPassword.TabIndex = 27;
            this.txtProxyPassword.UseSystemPasswordChar = true;
            //
            // grpServers
            //
            this.grpServers.Controls.Add(this.lblPrimaryServer);
            this.grpServers.Controls.Add(this.cbPrimaryServer);
            this.grpServers.Controls.Add(this.lblWebDavServer);
            this.grpServers.Controls.Add(this.cbWebDavServer);
            this.grpServers.Controls.Add(this.lblPreviewServer);
            this.grpServers.Controls.Add(this.cbPreviewServer);
            this.grpServers.Location = new Point(12, 324);
            this.grpServers.Name = "grpServers";
            this.grpServers.Size = new Size(536, 115);
            this.grpServers.TabIndex = 28;
            this.grpServers.Text = "Servers";
            //
            // lblPrimaryServer
            //
            this.lblPrimaryServer.AutoSize = true;
            this.lblPrimaryServer.Location = new Point(10, 28);
            this.lblPrimaryServer.Name = "lblPrimaryServer";
            this.lblPrimaryServer.TabIndex = 29;
            this.lblPrimaryServer.Text = "Primary server:";
            //
            // cbPrimaryServer
            //
            this.cbPrimaryServer.Location = new Point(125, 25);
            this.cbPrimaryServer.Name = "cbPrimaryServer";
            this.cbPrimaryServer.Size = new Size(400, 23);
            this.cbPrimaryServer.TabIndex = 30;
            //
            // lblWebDavServer
            //
            this.lblWebDavServer.AutoSize = true;
            this.lblWebDavServer.Location = new Point(10, 58);
            this.lblWebDavServer.Name = "lblWebDavServer";
            this.lblWebDavServer.TabIndex = 31;
            this.lblWebDavServer.Text = "WebDAV server:";
            //
            // cbWebDavServer
            //
            this.cbWebDavServer.Location = new Point(125, 55);
            this.cbWebDavServer.Name = "cbWebDavServer";
            this.cbWebDavServer.Size = new Size(400, 23);
            this.cbWebDavServer.TabIndex = 32;
            //
            // lblPreviewServer
            //
            this.lblPreviewServer.AutoSize = true;
            this.lblPreviewServer.Location = new Point(10, 88);
            this.lblPreviewServer.Name = "lblPreviewServer";
            this.lblPreviewServer.TabIndex = 33;
            this.lblPreviewServer.Text = "Preview server:";
            //
            // cbPreviewServer
            //
            this.cbPreviewServer.Location = new Point(125, 85);
            this.cbPreviewServer.Name = "cbPreviewServer";
            this.cbPreviewServer.Size = new Size(400, 23);
            this.cbPreviewServer.TabIndex = 34;
            //
            // grpView
            //
            this.grpView.Controls.Add(this.chkDualPane);
            this.grpView.Controls.Add(this.chkLogEnabled);
            this.grpView.Controls.Add(this.lblStartupView);
            this.grpView.Controls.Add(this.cbStartupView);
            this.grpView.Location = new Point(12, 445);
            this.grpView.Name = "grpView";
            this.grpView.Size = new Size(536, 80);
            this.grpView.TabIndex = 35;
            this.grpView.Text = "View";
            //
            // chkDualPane
            //
            this.chkDualPane.AutoSize = true;
            this.chkDualPane.Location = new Point(10, 22);
            this.chkDualPane.Name = "chkDualPane";
            this.chkDualPane.TabIndex = 36;
            this.chkDualPane.Text = "Dual pane view (local and server files)";
            this.chkDualPane.UseVisualStyleBackColor = true;
            //
            // chkLogEnabled
            //
            this.chkLogEnabled.AutoSize = true;
            this.chkLogEnabled.Location = new Point(330, 22);
            this.chkLogEnabled.Name = "chkLogEnabled";
            this.chkLogEnabled.TabIndex = 37;
            this.chkLogEnabled.Text = "Enable logging";
            this.chkLogEnabled.UseVisualStyleBackColor = true;
            //
            // lblStartupView
            //
            this.lblStartupView.AutoSize = true;
            this.lblStartupView.Location = new Point(10, 50);
            this.lblStartupView.Name = "lblStartupView";
            this.lblStartupView.TabIndex = 38;
            this.lblStartupView.Text = "Startup view:";
            //
            // cbStartupView
            //
            this.cbStartupView.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbStartupView.Location = new Point(125, 47);
            this.cbStartupView.Name = "cbStartupView";
            this.cbStartupView.Size = new Size(200, 23);
            this.cbStartupView.TabIndex = 39;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(392, 535);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.TabIndex = 40;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(473, 535);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 28);
            this.btnCancel.TabIndex = 41;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // DlgSettings
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(560, 575);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpView);
            this.Controls.Add(this.grpServers);
            this.Controls.Add(this.grpProxy);
            this.Controls.Add(this.grpFolders);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.grpFolders.ResumeLayout(false);
            this.grpFolders.PerformLayout();
            this.grpProxy.ResumeLayout(false);
            this.grpProxy.PerformLayout();
            this.grpServers.ResumeLayout(false);
            this.grpServers.PerformLayout();
            this.grpView.ResumeLayout(false);
            this.grpView.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
