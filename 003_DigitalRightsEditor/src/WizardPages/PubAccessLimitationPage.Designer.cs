namespace DigitalRightsEditor.WizardPages
{
    partial class PubAccessLimitationPage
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PubAccessLimitationPage));
            this.groupBoxWarnPeriod = new System.Windows.Forms.GroupBox();
            this.txtWarnDaysBeforeAccessDenied = new System.Windows.Forms.TextBox();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.txtWarnPubAccessMessage = new System.Windows.Forms.TextBox();
            this.lblWarnUser = new System.Windows.Forms.Label();
            this.chkWarnUser = new System.Windows.Forms.CheckBox();
            this.groupBoxAccessDenied = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAccessDeniedIfNoSyncDays = new System.Windows.Forms.TextBox();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.txtAccessDeniedIfNoSyncMessage = new System.Windows.Forms.TextBox();
            this.chkAccessDeniedIfNoSync = new ReadOnlyCheckBox();
            this.lblBefore = new System.Windows.Forms.Label();
            this.chkEnforcePubAccessLimitation = new System.Windows.Forms.CheckBox();
            this.groupBoxWarnPeriod.SuspendLayout();
            this.groupBoxAccessDenied.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxWarnPeriod
            // 
            this.groupBoxWarnPeriod.Controls.Add(this.txtWarnDaysBeforeAccessDenied);
            this.groupBoxWarnPeriod.Controls.Add(this.lblMsg1);
            this.groupBoxWarnPeriod.Controls.Add(this.txtWarnPubAccessMessage);
            this.groupBoxWarnPeriod.Controls.Add(this.lblWarnUser);
            this.groupBoxWarnPeriod.Controls.Add(this.chkWarnUser);
            resources.ApplyResources(this.groupBoxWarnPeriod, "groupBoxWarnPeriod");
            this.groupBoxWarnPeriod.Name = "groupBoxWarnPeriod";
            this.groupBoxWarnPeriod.TabStop = false;
            // 
            // txtWarnDaysBeforeAccessDenied
            // 
            resources.ApplyResources(this.txtWarnDaysBeforeAccessDenied, "txtWarnDaysBeforeAccessDenied");
            this.txtWarnDaysBeforeAccessDenied.Name = "txtWarnDaysBeforeAccessDenied";
            this.txtWarnDaysBeforeAccessDenied.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWarnDaysBeforeAccessDenied_KeyPress);
            // 
            // lblMsg1
            // 
            resources.ApplyResources(this.lblMsg1, "lblMsg1");
            this.lblMsg1.Name = "lblMsg1";
            // 
            // txtWarnPubAccessMessage
            // 
            this.txtWarnPubAccessMessage.AcceptsReturn = true;
            resources.ApplyResources(this.txtWarnPubAccessMessage, "txtWarnPubAccessMessage");
            this.txtWarnPubAccessMessage.Name = "txtWarnPubAccessMessage";
            // 
            // lblWarnUser
            // 
            resources.ApplyResources(this.lblWarnUser, "lblWarnUser");
            this.lblWarnUser.Name = "lblWarnUser";
            // 
            // chkWarnUser
            // 
            resources.ApplyResources(this.chkWarnUser, "chkWarnUser");
            this.chkWarnUser.Name = "chkWarnUser";
            this.chkWarnUser.UseVisualStyleBackColor = true;
            this.chkWarnUser.CheckedChanged += new System.EventHandler(this.chkWarnUser_CheckedChanged);
            // 
            // groupBoxAccessDenied
            // 
            this.groupBoxAccessDenied.Controls.Add(this.label2);
            this.groupBoxAccessDenied.Controls.Add(this.txtAccessDeniedIfNoSyncDays);
            this.groupBoxAccessDenied.Controls.Add(this.lblMsg2);
            this.groupBoxAccessDenied.Controls.Add(this.txtAccessDeniedIfNoSyncMessage);
            this.groupBoxAccessDenied.Controls.Add(this.chkAccessDeniedIfNoSync);
            resources.ApplyResources(this.groupBoxAccessDenied, "groupBoxAccessDenied");
            this.groupBoxAccessDenied.Name = "groupBoxAccessDenied";
            this.groupBoxAccessDenied.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtAccessDeniedIfNoSyncDays
            // 
            resources.ApplyResources(this.txtAccessDeniedIfNoSyncDays, "txtAccessDeniedIfNoSyncDays");
            this.txtAccessDeniedIfNoSyncDays.Name = "txtAccessDeniedIfNoSyncDays";
            this.txtAccessDeniedIfNoSyncDays.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAccessDeniedDays_KeyPress);
            // 
            // lblMsg2
            // 
            resources.ApplyResources(this.lblMsg2, "lblMsg2");
            this.lblMsg2.Name = "lblMsg2";
            // 
            // txtAccessDeniedIfNoSyncMessage
            // 
            this.txtAccessDeniedIfNoSyncMessage.AcceptsReturn = true;
            resources.ApplyResources(this.txtAccessDeniedIfNoSyncMessage, "txtAccessDeniedIfNoSyncMessage");
            this.txtAccessDeniedIfNoSyncMessage.Name = "txtAccessDeniedIfNoSyncMessage";
            // 
            // chkAccessDeniedIfNoSync
            // 
            resources.ApplyResources(this.chkAccessDeniedIfNoSync, "chkAccessDeniedIfNoSync");
            this.chkAccessDeniedIfNoSync.Name = "chkAccessDeniedIfNoSync";
            this.chkAccessDeniedIfNoSync.UseVisualStyleBackColor = true;
            this.chkAccessDeniedIfNoSync.CheckedChanged += new System.EventHandler(this.chkAccessDeniedIfNoSync_CheckedChanged);
            // 
            // lblBefore
            // 
            resources.ApplyResources(this.lblBefore, "lblBefore");
            this.lblBefore.Name = "lblBefore";
            // 
            // chkEnforcePubAccessLimitation
            // 
            resources.ApplyResources(this.chkEnforcePubAccessLimitation, "chkEnforcePubAccessLimitation");
            this.chkEnforcePubAccessLimitation.Name = "chkEnforcePubAccessLimitation";
            this.chkEnforcePubAccessLimitation.UseVisualStyleBackColor = true;
            this.chkEnforcePubAccessLimitation.CheckedChanged += new System.EventHandler(this.chkEnforcePubAccessLimitation_CheckedChanged);
            // 
            // PubAccessLimitationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxWarnPeriod);
            this.Controls.Add(this.groupBoxAccessDenied);
            this.Controls.Add(this.lblBefore);
            this.Controls.Add(this.chkEnforcePubAccessLimitation);
            resources.ApplyResources(this, "$this");
            this.Name = "PubAccessLimitationPage";
            this.groupBoxWarnPeriod.ResumeLayout(false);
            this.groupBoxWarnPeriod.PerformLayout();
            this.groupBoxAccessDenied.ResumeLayout(false);
            this.groupBoxAccessDenied.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxWarnPeriod;
        private System.Windows.Forms.TextBox txtWarnDaysBeforeAccessDenied;
        private System.Windows.Forms.Label lblMsg1;
        private System.Windows.Forms.TextBox txtWarnPubAccessMessage;
        private System.Windows.Forms.Label lblWarnUser;
        private System.Windows.Forms.CheckBox chkWarnUser;
        private System.Windows.Forms.GroupBox groupBoxAccessDenied;
        private System.Windows.Forms.Label lblMsg2;
        private System.Windows.Forms.TextBox txtAccessDeniedIfNoSyncMessage;
        private ReadOnlyCheckBox chkAccessDeniedIfNoSync;
        private System.Windows.Forms.Label lblBefore;
        private System.Windows.Forms.CheckBox chkEnforcePubAccessLimitation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAccessDeniedIfNoSyncDays;
    }
}
