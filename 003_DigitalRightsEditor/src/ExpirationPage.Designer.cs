namespace DigitalRightsEditor
{
    partial class ExpirationPage
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpirationPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupBoxBeforeEx = new System.Windows.Forms.GroupBox();
            this.txtWarnNumDays = new System.Windows.Forms.TextBox();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.txtWarnExpirationMessage = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkWarnUserExpiration = new System.Windows.Forms.CheckBox();
            this.groupBoxAfterEx = new System.Windows.Forms.GroupBox();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.txtAllowViewMessage = new System.Windows.Forms.TextBox();
            this.chkReaderMayViewAfter = new System.Windows.Forms.CheckBox();
            this.chkEnforceExpiration = new System.Windows.Forms.CheckBox();
            this.dateExpiration = new System.Windows.Forms.DateTimePicker();
            this.lblExpiration = new System.Windows.Forms.Label();
            this.lblBefore = new System.Windows.Forms.Label();
            this.lblAfter = new System.Windows.Forms.Label();
            this.groupBoxBeforeEx.SuspendLayout();
            this.groupBoxAfterEx.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // groupBoxBeforeEx
            // 
            this.groupBoxBeforeEx.Controls.Add(this.txtWarnNumDays);
            this.groupBoxBeforeEx.Controls.Add(this.lblMsg1);
            this.groupBoxBeforeEx.Controls.Add(this.txtWarnExpirationMessage);
            this.groupBoxBeforeEx.Controls.Add(this.label1);
            this.groupBoxBeforeEx.Controls.Add(this.chkWarnUserExpiration);
            resources.ApplyResources(this.groupBoxBeforeEx, "groupBoxBeforeEx");
            this.groupBoxBeforeEx.Name = "groupBoxBeforeEx";
            this.groupBoxBeforeEx.TabStop = false;
            // 
            // txtWarnNumDays
            // 
            resources.ApplyResources(this.txtWarnNumDays, "txtWarnNumDays");
            this.txtWarnNumDays.Name = "txtWarnNumDays";
            this.txtWarnNumDays.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWarnNumDays_KeyPress);
            // 
            // lblMsg1
            // 
            resources.ApplyResources(this.lblMsg1, "lblMsg1");
            this.lblMsg1.Name = "lblMsg1";
            // 
            // txtWarnExpirationMessage
            // 
            this.txtWarnExpirationMessage.AcceptsReturn = true;
            resources.ApplyResources(this.txtWarnExpirationMessage, "txtWarnExpirationMessage");
            this.txtWarnExpirationMessage.Name = "txtWarnExpirationMessage";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkWarnUserExpiration
            // 
            resources.ApplyResources(this.chkWarnUserExpiration, "chkWarnUserExpiration");
            this.chkWarnUserExpiration.Name = "chkWarnUserExpiration";
            this.chkWarnUserExpiration.UseVisualStyleBackColor = true;
            this.chkWarnUserExpiration.CheckedChanged += new System.EventHandler(this.chkWarnUserExpiration_CheckedChanged);
            // 
            // groupBoxAfterEx
            // 
            this.groupBoxAfterEx.Controls.Add(this.lblMsg2);
            this.groupBoxAfterEx.Controls.Add(this.txtAllowViewMessage);
            this.groupBoxAfterEx.Controls.Add(this.chkReaderMayViewAfter);
            resources.ApplyResources(this.groupBoxAfterEx, "groupBoxAfterEx");
            this.groupBoxAfterEx.Name = "groupBoxAfterEx";
            this.groupBoxAfterEx.TabStop = false;
            // 
            // lblMsg2
            // 
            resources.ApplyResources(this.lblMsg2, "lblMsg2");
            this.lblMsg2.Name = "lblMsg2";
            // 
            // txtAllowViewMessage
            // 
            this.txtAllowViewMessage.AcceptsReturn = true;
            resources.ApplyResources(this.txtAllowViewMessage, "txtAllowViewMessage");
            this.txtAllowViewMessage.Name = "txtAllowViewMessage";
            // 
            // chkReaderMayViewAfter
            // 
            resources.ApplyResources(this.chkReaderMayViewAfter, "chkReaderMayViewAfter");
            this.chkReaderMayViewAfter.Name = "chkReaderMayViewAfter";
            this.chkReaderMayViewAfter.UseVisualStyleBackColor = true;
            this.chkReaderMayViewAfter.CheckedChanged += new System.EventHandler(this.chkReaderMayViewAfter_CheckedChanged);
            // 
            // chkEnforceExpiration
            // 
            resources.ApplyResources(this.chkEnforceExpiration, "chkEnforceExpiration");
            this.chkEnforceExpiration.Name = "chkEnforceExpiration";
            this.chkEnforceExpiration.UseVisualStyleBackColor = true;
            this.chkEnforceExpiration.CheckedChanged += new System.EventHandler(this.chkEnforceExpiration_CheckedChanged);
            // 
            // dateExpiration
            // 
            this.dateExpiration.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateExpiration, "dateExpiration");
            this.dateExpiration.Name = "dateExpiration";
            // 
            // lblExpiration
            // 
            resources.ApplyResources(this.lblExpiration, "lblExpiration");
            this.lblExpiration.Name = "lblExpiration";
            // 
            // lblBefore
            // 
            resources.ApplyResources(this.lblBefore, "lblBefore");
            this.lblBefore.Name = "lblBefore";
            // 
            // lblAfter
            // 
            resources.ApplyResources(this.lblAfter, "lblAfter");
            this.lblAfter.Name = "lblAfter";
            // 
            // ExpirationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblAfter);
            this.Controls.Add(this.lblBefore);
            this.Controls.Add(this.lblExpiration);
            this.Controls.Add(this.dateExpiration);
            this.Controls.Add(this.chkEnforceExpiration);
            this.Controls.Add(this.groupBoxAfterEx);
            this.Controls.Add(this.groupBoxBeforeEx);
            this.Controls.Add(this.lblDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "ExpirationPage";
            this.groupBoxBeforeEx.ResumeLayout(false);
            this.groupBoxBeforeEx.PerformLayout();
            this.groupBoxAfterEx.ResumeLayout(false);
            this.groupBoxAfterEx.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.GroupBox groupBoxBeforeEx;
        private System.Windows.Forms.GroupBox groupBoxAfterEx;
        private System.Windows.Forms.CheckBox chkEnforceExpiration;
        private System.Windows.Forms.DateTimePicker dateExpiration;
        private System.Windows.Forms.Label lblExpiration;
        private System.Windows.Forms.Label lblMsg1;
        private System.Windows.Forms.TextBox txtWarnExpirationMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkWarnUserExpiration;
        private System.Windows.Forms.Label lblMsg2;
        private System.Windows.Forms.TextBox txtAllowViewMessage;
        private System.Windows.Forms.CheckBox chkReaderMayViewAfter;
        private System.Windows.Forms.TextBox txtWarnNumDays;
        private System.Windows.Forms.Label lblBefore;
        private System.Windows.Forms.Label lblAfter;
    }
}
