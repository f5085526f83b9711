namespace VelbeRio
{
    partial class RenneVikGroundView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenneVikGroundView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.TypeGroup = new System.Windows.Forms.GroupBox();
            this.btnTypesRefresh = new System.Windows.Forms.Button();
            this.cbTypes = new System.Windows.Forms.ComboBox();
            this.lblLoggedInAs = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnDashBoard = new System.Windows.Forms.Button();
            this.btnRepository = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnUpdates = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnNotifications = new System.Windows.Forms.Button();
            this.btnStatus = new System.Windows.Forms.Button();
            this.rbFlight = new System.Windows.Forms.RadioButton();
            this.rbAircraft = new System.Windows.Forms.RadioButton();
            this.rbType = new System.Windows.Forms.RadioButton();
            this.TailGroup = new System.Windows.Forms.GroupBox();
            this.btnTailNumbersRefresh = new System.Windows.Forms.Button();
            this.cbTailNumbers = new System.Windows.Forms.ComboBox();
            this.rbFleet = new System.Windows.Forms.RadioButton();
            this.mnuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.launchMFBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launchWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightsProtectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mobileDeviceSecurityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClock = new System.Windows.Forms.ToolStripTextBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.tbCtrlScreens = new System.Windows.Forms.TabControl();
            this.pageBrowser = new System.Windows.Forms.TabPage();
            this.BrowserMain = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.cmdForward = new System.Windows.Forms.Button();
            this.cmdBack = new System.Windows.Forms.Button();
            this.pageSrcDestView = new System.Windows.Forms.TabPage();
            this.pageBlank = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTipManager = new System.Windows.Forms.ToolTip(this.components);
            this.tmrClock = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.TypeGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            this.TailGroup.SuspendLayout();
            this.mnuStrip.SuspendLayout();
            this.tbCtrlScreens.SuspendLayout();
            this.pageBrowser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrowserMain)).BeginInit();
            this.pageBlank.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::VelbeRio.Properties.Resources.background_linen;
            this.panel1.Controls.Add(this.TypeGroup);
            this.panel1.Controls.Add(this.lblLoggedInAs);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.rbFlight);
            this.panel1.Controls.Add(this.rbAircraft);
            this.panel1.Controls.Add(this.rbType);
            this.panel1.Controls.Add(this.TailGroup);
            this.panel1.Controls.Add(this.rbFleet);
            this.panel1.Controls.Add(this.mnuStrip);
            this.panel1.Controls.Add(this.lblMode);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1016, 141);
            this.panel1.TabIndex = 0;
            // 
            // TypeGroup
            // 
            this.TypeGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TypeGroup.BackColor = System.Drawing.Color.Transparent;
            this.TypeGroup.Controls.Add(this.btnTypesRefresh);
            this.TypeGroup.Controls.Add(this.cbTypes);
            this.TypeGroup.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TypeGroup.ForeColor = System.Drawing.Color.White;
            this.TypeGroup.Location = new System.Drawing.Point(679, 45);
            this.TypeGroup.Name = "TypeGroup";
            this.TypeGroup.Size = new System.Drawing.Size(333, 47);
            this.TypeGroup.TabIndex = 17;
            this.TypeGroup.TabStop = false;
            this.TypeGroup.Text = "Select Type";
            this.TypeGroup.Visible = false;
            // 
            // btnTypesRefresh
            // 
            this.btnTypesRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTypesRefresh.Image = global::VelbeRio.Properties.Resources.refresh16;
            this.btnTypesRefresh.Location = new System.Drawing.Point(303, 13);
            this.btnTypesRefresh.Name = "btnTypesRefresh";
            this.btnTypesRefresh.Size = new System.Drawing.Size(25, 25);
            this.btnTypesRefresh.TabIndex = 1;
            this.toolTipManager.SetToolTip(this.btnTypesRefresh, "Click to refresh this dropdown list");
            this.btnTypesRefresh.UseVisualStyleBackColor = true;
            this.btnTypesRefresh.Click += new System.EventHandler(this.Refresh_Click);
            // 
            // cbTypes
            // 
            this.cbTypes.AllowDrop = true;
            this.cbTypes.BackColor = System.Drawing.Color.White;
            this.cbTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTypes.FormattingEnabled = true;
            this.cbTypes.IntegralHeight = false;
            this.cbTypes.Location = new System.Drawing.Point(6, 14);
            this.cbTypes.Name = "cbTypes";
            this.cbTypes.Size = new System.Drawing.Size(291, 24);
            this.cbTypes.TabIndex = 0;
            this.toolTipManager.SetToolTip(this.cbTypes, "Choose which type to edit");
            this.cbTypes.SelectedIndexChanged += new System.EventHandler(this.cbTypes_SelectedIndexChanged);
            // 
            // lblLoggedInAs
            // 
            this.lblLoggedInAs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoggedInAs.BackColor = System.Drawing.Color.Transparent;
            this.lblLoggedInAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblLoggedInAs.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoggedInAs.ForeColor = System.Drawing.Color.White;
            this.lblLoggedInAs.Location = new System.Drawing.Point(648, 24);
            this.lblLoggedInAs.Name = "lblLoggedInAs";
            this.lblLoggedInAs.Size = new System.Drawing.Size(368, 18);
            this.lblLoggedInAs.TabIndex = 9;
            this.lblLoggedInAs.Text = "Logged in as: XXXXXXX";
            this.lblLoggedInAs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLoggedInAs.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnDashBoard);
            this.panel2.Controls.Add(this.btnRepository);
            this.panel2.Controls.Add(this.btnPreview);
            this.panel2.Controls.Add(this.btnUpdates);
            this.panel2.Controls.Add(this.btnLogin);
            this.panel2.Controls.Add(this.btnNotifications);
            this.panel2.Controls.Add(this.btnStatus);
            this.panel2.Location = new System.Drawing.Point(12, 33);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(551, 101);
            this.panel2.TabIndex = 16;
            // 
            // btnDashBoard
            // 
            this.btnDashBoard.BackColor = System.Drawing.Color.Silver;
            this.btnDashBoard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDashBoard.Enabled = false;
            this.btnDashBoard.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnDashBoard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDashBoard.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDashBoard.Image = global::VelbeRio.Properties.Resources.Dashboard;
            this.btnDashBoard.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnDashBoard.Location = new System.Drawing.Point(5, 4);
            this.btnDashBoard.Name = "btnDashBoard";
            this.btnDashBoard.Size = new System.Drawing.Size(97, 92);
            this.btnDashBoard.TabIndex = 23;
            this.btnDashBoard.TabStop = false;
            this.btnDashBoard.Text = "Dashboard";
            this.btnDashBoard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTipManager.SetToolTip(this.btnDashBoard, "View the Dashboard");
            this.btnDashBoard.UseVisualStyleBackColor = true;
            this.btnDashBoard.Click += new System.EventHandler(this.btnDashBoard_Click);
            // 
            // btnRepository
            // 
            this.btnRepository.BackColor = System.Drawing.Color.Silver;
            this.btnRepository.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRepository.Enabled = false;
            this.btnRepository.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnRepository.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRepository.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRepository.Image = global::VelbeRio.Properties.Resources.Repository;
            this.btnRepository.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRepository.Location = new System.Drawing.Point(106, 4);
            this.btnRepository.Name = "btnRepository";
            this.btnRepository.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRepository.Size = new System.Drawing.Size(145, 43);
            this.btnRepository.TabIndex = 16;
            this.btnRepository.Text = "Manage Docs";
            this.btnRepository.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipManager.SetToolTip(this.btnRepository, "Manage the content of your document libraries");
            this.btnRepository.UseVisualStyleBackColor = true;
            this.btnRepository.Click += new System.EventHandler(this.btnRepository_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.BackColor = System.Drawing.Color.Silver;
            this.btnPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPreview.Enabled = false;
            this.btnPreview.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreview.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPreview.Image = global::VelbeRio.Properties.Resources.Preview;
            this.btnPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPreview.Location = new System.Drawing.Point(255, 4);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(145, 43);
            this.btnPreview.TabIndex = 21;
            this.btnPreview.Text = "Preview";
            this.toolTipManager.SetToolTip(this.btnPreview, "Preview of the document libraries content");
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnUpdates
            // 
            this.btnUpdates.BackColor = System.Drawing.Color.Silver;
            this.btnUpdates.Enabled = false;
            this.btnUpdates.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnUpdates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdates.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdates.Image = global::VelbeRio.Properties.Resources.ApplyChanges;
            this.btnUpdates.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpdates.Location = new System.Drawing.Point(403, 4);
            this.btnUpdates.Name = "btnUpdates";
            this.btnUpdates.Size = new System.Drawing.Size(145, 43);
            this.btnUpdates.TabIndex = 17;
            this.btnUpdates.Text = "Approve \r\nand Release";
            this.btnUpdates.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipManager.SetToolTip(this.btnUpdates, "Release the changes to the document libraries for sync");
            this.btnUpdates.UseVisualStyleBackColor = true;
            this.btnUpdates.Click += new System.EventHandler(this.btnStageUpdates_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.Silver;
            this.btnLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLogin.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.Image = global::VelbeRio.Properties.Resources.Login;
            this.btnLogin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLogin.Location = new System.Drawing.Point(403, 53);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(145, 43);
            this.btnLogin.TabIndex = 20;
            this.btnLogin.Text = "  Login";
            this.toolTipManager.SetToolTip(this.btnLogin, "Click to Login and Logout");
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnNotifications
            // 
            this.btnNotifications.BackColor = System.Drawing.Color.Silver;
            this.btnNotifications.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNotifications.Enabled = false;
            this.btnNotifications.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnNotifications.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNotifications.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNotifications.Image = global::VelbeRio.Properties.Resources.notify2;
            this.btnNotifications.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNotifications.Location = new System.Drawing.Point(106, 53);
            this.btnNotifications.Name = "btnNotifications";
            this.btnNotifications.Size = new System.Drawing.Size(145, 43);
            this.btnNotifications.TabIndex = 19;
            this.btnNotifications.Text = "Extra Features";
            this.btnNotifications.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipManager.SetToolTip(this.btnNotifications, "Access advanced options, such as Pilot assignments, email notifications, fleet settings, etc.");
            this.btnNotifications.UseVisualStyleBackColor = true;
            this.btnNotifications.Click += new System.EventHandler(this.btnNotifications_Click);
            // 
            // btnStatus
            // 
            this.btnStatus.BackColor = System.Drawing.Color.Silver;
            this.btnStatus.Enabled = false;
            this.btnStatus.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStatus.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStatus.Image = global::VelbeRio.Properties.Resources.Status;
            this.btnStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStatus.Location = new System.Drawing.Point(255, 53);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(145, 43);
            this.btnStatus.TabIndex = 18;
            this.btnStatus.Text = "Monitor\r\nStatus";
            this.toolTipManager.SetToolTip(this.btnStatus, "Monitoring of the synchronization status");
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // rbFlight
            // 
            this.rbFlight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbFlight.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbFlight.BackColor = System.Drawing.Color.DodgerBlue;
            this.rbFlight.Enabled = false;
            this.rbFlight.Font = new System.Drawing.Font("Verdana", 11F);
            this.rbFlight.ForeColor = System.Drawing.Color.White;
            this.rbFlight.Location = new System.Drawing.Point(934, 103);
            this.rbFlight.Name = "rbFlight";
            this.rbFlight.Size = new System.Drawing.Size(78, 28);
            this.rbFlight.TabIndex = 13;
            this.rbFlight.Text = "Flight";
            this.rbFlight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipManager.SetToolTip(this.rbFlight, "Change to flight mode.  Use the Tail Numbers dropdown to select a specific aircraft");
            this.rbFlight.UseVisualStyleBackColor = false;
            this.rbFlight.Visible = false;
            this.rbFlight.CheckedChanged += new System.EventHandler(this.rbFlight_CheckedChanged);
            // 
            // rbAircraft
            // 
            this.rbAircraft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbAircraft.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbAircraft.BackColor = System.Drawing.Color.LightGreen;
            this.rbAircraft.Enabled = false;
            this.rbAircraft.Font = new System.Drawing.Font("Verdana", 11F);
            this.rbAircraft.Location = new System.Drawing.Point(763, 103);
            this.rbAircraft.Name = "rbAircraft";
            this.rbAircraft.Size = new System.Drawing.Size(78, 28);
            this.rbAircraft.TabIndex = 2;
            this.rbAircraft.Text = "Aircraft";
            this.rbAircraft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipManager.SetToolTip(this.rbAircraft, "Change to aircraft mode. Use the Tail Numbers dropdown to select a specfic aircraft");
            this.rbAircraft.UseVisualStyleBackColor = false;
            this.rbAircraft.Visible = false;
            this.rbAircraft.CheckedChanged += new System.EventHandler(this.rbAircraft_CheckedChanged);
            // 
            // rbType
            // 
            this.rbType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbType.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbType.BackColor = System.Drawing.Color.FromArgb(240, 235, 36);
            this.rbType.Enabled = false;
            this.rbType.Font = new System.Drawing.Font("Verdana", 11F);
            this.rbType.Location = new System.Drawing.Point(850, 103);
            this.rbType.Name = "rbType";
            this.rbType.Size = new System.Drawing.Size(78, 28);
            this.rbType.TabIndex = 12;
            this.rbType.Text = "Type";
            this.rbType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipManager.SetToolTip(this.rbType, "Change to Aircraft Type Mode");
            this.rbType.UseVisualStyleBackColor = false;
            this.rbType.Visible = false;
            this.rbType.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
            // 
            // TailGroup
            // 
            this.TailGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TailGroup.BackColor = System.Drawing.Color.Transparent;
            this.TailGroup.Controls.Add(this.btnTailNumbersRefresh);
            this.TailGroup.Controls.Add(this.cbTailNumbers);
            this.TailGroup.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TailGroup.ForeColor = System.Drawing.Color.White;
            this.TailGroup.Location = new System.Drawing.Point(679, 45);
            this.TailGroup.Name = "TailGroup";
            this.TailGroup.Size = new System.Drawing.Size(333, 47);
            this.TailGroup.TabIndex = 10;
            this.TailGroup.TabStop = false;
            this.TailGroup.Text = "Select Registration";
            this.TailGroup.Visible = false;
            // 
            // btnTailNumbersRefresh
            // 
            this.btnTailNumbersRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTailNumbersRefresh.Image = global::VelbeRio.Properties.Resources.refresh16;
            this.btnTailNumbersRefresh.Location = new System.Drawing.Point(303, 13);
            this.btnTailNumbersRefresh.Name = "btnTailNumbersRefresh";
            this.btnTailNumbersRefresh.Size = new System.Drawing.Size(25, 25);
            this.btnTailNumbersRefresh.TabIndex = 2;
            this.toolTipManager.SetToolTip(this.btnTailNumbersRefresh, "Click to refresh this dropdown list");
            this.btnTailNumbersRefresh.UseVisualStyleBackColor = true;
            this.btnTailNumbersRefresh.Click += new System.EventHandler(this.Refresh_Click);
            // 
            // cbTailNumbers
            // 
            this.cbTailNumbers.AllowDrop = true;
            this.cbTailNumbers.BackColor = System.Drawing.Color.White;
            this.cbTailNumbers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTailNumbers.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTailNumbers.FormattingEnabled = true;
            this.cbTailNumbers.IntegralHeight = false;
            this.cbTailNumbers.Location = new System.Drawing.Point(6, 14);
            this.cbTailNumbers.Name = "cbTailNumbers";
            this.cbTailNumbers.Size = new System.Drawing.Size(291, 24);
            this.cbTailNumbers.TabIndex = 0;
            this.toolTipManager.SetToolTip(this.cbTailNumbers, "Choose which tail number to edit");
            this.cbTailNumbers.SelectedIndexChanged += new System.EventHandler(this.cbTailNumbers_SelectedIndexChanged);
            // 
            // rbFleet
            // 
            this.rbFleet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbFleet.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbFleet.BackColor = System.Drawing.Color.FromArgb(252, 176, 20);
            this.rbFleet.Checked = true;
            this.rbFleet.Enabled = false;
            this.rbFleet.Font = new System.Drawing.Font("Verdana", 11F);
            this.rbFleet.Location = new System.Drawing.Point(679, 103);
            this.rbFleet.Name = "rbFleet";
            this.rbFleet.Size = new System.Drawing.Size(78, 28);
            this.rbFleet.TabIndex = 1;
            this.rbFleet.TabStop = true;
            this.rbFleet.Text = "Fleet";
            this.rbFleet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipManager.SetToolTip(this.rbFleet, "Change to Fleet mode");
            this.rbFleet.UseVisualStyleBackColor = false;
            this.rbFleet.Visible = false;
            this.rbFleet.CheckedChanged += new System.EventHandler(this.rbFleet_CheckedChanged);
            // 
            // mnuStrip
            // 
            this.mnuStrip.BackColor = System.Drawing.Color.White;
            this.mnuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConfig,
            this.mnuHelp,
            this.mnuAbout,
            this.mnuClock});
            this.mnuStrip.Location = new System.Drawing.Point(0, 0);
            this.mnuStrip.Name = "mnuStrip";
            this.mnuStrip.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.mnuStrip.Size = new System.Drawing.Size(1016, 24);
            this.mnuStrip.TabIndex = 0;
            this.mnuStrip.Text = "menuStrip1";
            // 
            // mnuConfig
            // 
            this.mnuConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.launchMFBToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.launchWebsiteToolStripMenuItem,
            this.rightsProtectionToolStripMenuItem,
            this.mobileDeviceSecurityToolStripMenuItem});
            this.mnuConfig.Name = "mnuConfig";
            this.mnuConfig.Size = new System.Drawing.Size(55, 20);
            this.mnuConfig.Text = "Config";
            // 
            // launchMFBToolStripMenuItem
            // 
            this.launchMFBToolStripMenuItem.Name = "launchMFBToolStripMenuItem";
            this.launchMFBToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.launchMFBToolStripMenuItem.Text = "Launch MFB";
            this.launchMFBToolStripMenuItem.Visible = false;
            this.launchMFBToolStripMenuItem.Click += new System.EventHandler(this.launchMFBToolStripMenuItem_Click);
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.setupToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.setupToolStripMenuItem.Text = "Settings";
            this.setupToolStripMenuItem.Click += new System.EventHandler(this.setupToolStripMenuItem_Click);
            // 
            // launchWebsiteToolStripMenuItem
            // 
            this.launchWebsiteToolStripMenuItem.Name = "launchWebsiteToolStripMenuItem";
            this.launchWebsiteToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.launchWebsiteToolStripMenuItem.Text = "Site Administration";
            this.launchWebsiteToolStripMenuItem.Click += new System.EventHandler(this.launchWebsiteToolStripMenuItem_Click);
            // 
            // rightsProtectionToolStripMenuItem
            // 
            this.rightsProtectionToolStripMenuItem.Name = "rightsProtectionToolStripMenuItem";
            this.rightsProtectionToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.rightsProtectionToolStripMenuItem.Text = "Rights Protection";
            this.rightsProtectionToolStripMenuItem.Click += new System.EventHandler(this.rightsProtectionToolStripMenuItem_Click);
            // 
            // mobileDeviceSecurityToolStripMenuItem
            // 
            this.mobileDeviceSecurityToolStripMenuItem.Name = "mobileDeviceSecurityToolStripMenuItem";
            this.mobileDeviceSecurityToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.mobileDeviceSecurityToolStripMenuItem.Text = "Mobile Device Security";
            this.mobileDeviceSecurityToolStripMenuItem.Visible = false;
            this.mobileDeviceSecurityToolStripMenuItem.Click += new System.EventHandler(this.mobileDeviceSecurityToolStripMenuItem_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.supportToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "Help";
            // 
            // supportToolStripMenuItem
            // 
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            this.supportToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.supportToolStripMenuItem.Text = "Support / Feedback";
            this.supportToolStripMenuItem.Click += new System.EventHandler(this.supportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(24, 20);
            this.mnuAbout.Text = "?";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuClock
            // 
            this.mnuClock.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuClock.BackColor = System.Drawing.Color.White;
            this.mnuClock.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mnuClock.Enabled = false;
            this.mnuClock.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mnuClock.Name = "mnuClock";
            this.mnuClock.Size = new System.Drawing.Size(100, 20);
            this.mnuClock.Text = "Clock";
            // 
            // lblMode
            // 
            this.lblMode.BackColor = System.Drawing.Color.Transparent;
            this.lblMode.Font = new System.Drawing.Font("Verdana", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMode.ForeColor = System.Drawing.Color.White;
            this.lblMode.Location = new System.Drawing.Point(569, 39);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(221, 35);
            this.lblMode.TabIndex = 14;
            this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMode.UseCompatibleTextRendering = true;
            // 
            // tbCtrlScreens
            // 
            this.tbCtrlScreens.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tbCtrlScreens.CausesValidation = false;
            this.tbCtrlScreens.Controls.Add(this.pageBrowser);
            this.tbCtrlScreens.Controls.Add(this.pageSrcDestView);
            this.tbCtrlScreens.Controls.Add(this.pageBlank);
            this.tbCtrlScreens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCtrlScreens.Font = new System.Drawing.Font("Arial", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbCtrlScreens.ItemSize = new System.Drawing.Size(0, 1);
            this.tbCtrlScreens.Location = new System.Drawing.Point(0, 141);
            this.tbCtrlScreens.Multiline = true;
            this.tbCtrlScreens.Name = "tbCtrlScreens";
            this.tbCtrlScreens.Padding = new System.Drawing.Point(0, 0);
            this.tbCtrlScreens.SelectedIndex = 0;
            this.tbCtrlScreens.Size = new System.Drawing.Size(1016, 366);
            this.tbCtrlScreens.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tbCtrlScreens.TabIndex = 1;
            // 
            // pageBrowser
            // 
            this.pageBrowser.Controls.Add(this.BrowserMain);
            this.pageBrowser.Controls.Add(this.cmdForward);
            this.pageBrowser.Controls.Add(this.cmdBack);
            this.pageBrowser.Location = new System.Drawing.Point(4, 5);
            this.pageBrowser.Name = "pageBrowser";
            this.pageBrowser.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.pageBrowser.Size = new System.Drawing.Size(1008, 357);
            this.pageBrowser.TabIndex = 0;
            this.pageBrowser.UseVisualStyleBackColor = true;
            this.pageBrowser.SizeChanged += new System.EventHandler(this.pageBrowser_SizeChanged);
            // 
            // BrowserMain
            // 
            this.BrowserMain.AllowExternalDrop = true;
            this.BrowserMain.CreationProperties = null;
            this.BrowserMain.DefaultBackgroundColor = System.Drawing.Color.White;
            this.BrowserMain.Location = new System.Drawing.Point(3, 28);
            this.BrowserMain.MinimumSize = new System.Drawing.Size(20, 20);
            this.BrowserMain.Name = "BrowserMain";
            this.BrowserMain.Size = new System.Drawing.Size(997, 321);
            this.BrowserMain.TabIndex = 4;
            this.BrowserMain.ZoomFactor = 1D;
            // 
            // cmdForward
            // 
            this.cmdForward.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdForward.Location = new System.Drawing.Point(84, 0);
            this.cmdForward.Name = "cmdForward";
            this.cmdForward.Size = new System.Drawing.Size(78, 22);
            this.cmdForward.TabIndex = 2;
            this.cmdForward.Text = "Forward";
            this.cmdForward.UseVisualStyleBackColor = true;
            this.cmdForward.Click += new System.EventHandler(this.cmdForward_Click);
            // 
            // cmdBack
            // 
            this.cmdBack.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBack.Location = new System.Drawing.Point(0, 0);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(78, 22);
            this.cmdBack.TabIndex = 1;
            this.cmdBack.Text = "Back";
            this.cmdBack.UseVisualStyleBackColor = true;
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // pageSrcDestView
            // 
            this.pageSrcDestView.Location = new System.Drawing.Point(4, 5);
            this.pageSrcDestView.Name = "pageSrcDestView";
            this.pageSrcDestView.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.pageSrcDestView.Size = new System.Drawing.Size(1008, 357);
            this.pageSrcDestView.TabIndex = 1;
            this.pageSrcDestView.UseVisualStyleBackColor = true;
            // 
            // pageBlank
            // 
            this.pageBlank.BackColor = System.Drawing.SystemColors.Window;
            this.pageBlank.Controls.Add(this.pictureBox1);
            this.pageBlank.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.pageBlank.Location = new System.Drawing.Point(4, 5);
            this.pageBlank.Name = "pageBlank";
            this.pageBlank.Size = new System.Drawing.Size(1008, 357);
            this.pageBlank.TabIndex = 2;
            this.pageBlank.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::VelbeRio.Properties.Resources.FrontScreen;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1008, 357);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tmrClock
            // 
            this.tmrClock.Enabled = true;
            this.tmrClock.Interval = 1000;
            this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
            // 
            // RenneVikGroundView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::VelbeRio.Properties.Resources.Background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1016, 507);
            this.Controls.Add(this.tbCtrlScreens);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuStrip;
            this.MinimumSize = new System.Drawing.Size(1022, 478);
            this.Name = "RenneVikGroundView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Console";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RenneVikGroundView_FormClosing);
            this.Load += new System.EventHandler(this.RenneVikGroundView_Load);
            this.Resize += new System.EventHandler(this.RenneVikGroundView_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.TypeGroup.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.TailGroup.ResumeLayout(false);
            this.mnuStrip.ResumeLayout(false);
            this.mnuStrip.PerformLayout();
            this.tbCtrlScreens.ResumeLayout(false);
            this.pageBrowser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BrowserMain)).EndInit();
            this.pageBlank.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tbCtrlScreens;
        private System.Windows.Forms.TabPage pageBrowser;
        public System.Windows.Forms.TabPage pageSrcDestView;
        private System.Windows.Forms.MenuStrip mnuStrip;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        public System.Windows.Forms.RadioButton rbAircraft;
        public System.Windows.Forms.RadioButton rbFleet;
        private System.Windows.Forms.Label lblLoggedInAs;
        private System.Windows.Forms.ToolStripMenuItem mnuConfig;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTipManager;
        private System.Windows.Forms.GroupBox TailGroup;
        private System.Windows.Forms.ComboBox cbTailNumbers;
        private System.Windows.Forms.TabPage pageBlank;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.RadioButton rbFlight;
        public System.Windows.Forms.RadioButton rbType;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnNotifications;
        private System.Windows.Forms.Button btnStatus;
        private System.Windows.Forms.Button btnUpdates;
        private System.Windows.Forms.Button btnRepository;
        private System.Windows.Forms.ToolStripMenuItem launchMFBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Button cmdForward;
        private Microsoft.Web.WebView2.WinForms.WebView2 BrowserMain;
        private System.Windows.Forms.ToolStripMenuItem launchWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightsProtectionToolStripMenuItem;
        private System.Windows.Forms.Button btnDashBoard;
        private System.Windows.Forms.ToolStripTextBox mnuClock;
        private System.Windows.Forms.Timer tmrClock;
        private System.Windows.Forms.GroupBox TypeGroup;
        private System.Windows.Forms.ComboBox cbTypes;
        private System.Windows.Forms.ToolStripMenuItem mobileDeviceSecurityToolStripMenuItem;
        private System.Windows.Forms.Button btnTypesRefresh;
        private System.Windows.Forms.Button btnTailNumbersRefresh;
    }
}
