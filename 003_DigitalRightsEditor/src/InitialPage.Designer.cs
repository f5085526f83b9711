namespace DigitalRightsEditor
{
    partial class InitialPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialPage));
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.lblWizardDescription = new System.Windows.Forms.Label();
            this.groupBoxActions = new System.Windows.Forms.GroupBox();
            this.rbEditExisting = new System.Windows.Forms.RadioButton();
            this.rbRestrictAccessToFolder = new System.Windows.Forms.RadioButton();
            this.rbProtectAFile = new System.Windows.Forms.RadioButton();
            this.rbRestrictPublication = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel.SuspendLayout();
            this.groupBoxActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel.Controls.Add(this.lblWizardDescription);
            this.flowLayoutPanel.Controls.Add(this.groupBoxActions);
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // lblWizardDescription
            // 
            resources.ApplyResources(this.lblWizardDescription, "lblWizardDescription");
            this.lblWizardDescription.Name = "lblWizardDescription";
            // 
            // groupBoxActions
            // 
            resources.ApplyResources(this.groupBoxActions, "groupBoxActions");
            this.groupBoxActions.Controls.Add(this.rbRestrictPublication);
            this.groupBoxActions.Controls.Add(this.rbEditExisting);
            this.groupBoxActions.Controls.Add(this.rbRestrictAccessToFolder);
            this.groupBoxActions.Controls.Add(this.rbProtectAFile);
            this.groupBoxActions.Name = "groupBoxActions";
            this.groupBoxActions.TabStop = false;
            // 
            // rbEditExisting
            // 
            resources.ApplyResources(this.rbEditExisting, "rbEditExisting");
            this.rbEditExisting.Name = "rbEditExisting";
            this.rbEditExisting.TabStop = true;
            this.rbEditExisting.UseVisualStyleBackColor = true;
            // 
            // rbRestrictAccessToFolder
            // 
            resources.ApplyResources(this.rbRestrictAccessToFolder, "rbRestrictAccessToFolder");
            this.rbRestrictAccessToFolder.Name = "rbRestrictAccessToFolder";
            this.rbRestrictAccessToFolder.TabStop = true;
            this.rbRestrictAccessToFolder.UseVisualStyleBackColor = true;
            // 
            // rbProtectAFile
            // 
            resources.ApplyResources(this.rbProtectAFile, "rbProtectAFile");
            this.rbProtectAFile.Checked = true;
            this.rbProtectAFile.Name = "rbProtectAFile";
            this.rbProtectAFile.TabStop = true;
            this.rbProtectAFile.UseVisualStyleBackColor = true;
            // 
            // rbRestrictPublication
            // 
            resources.ApplyResources(this.rbRestrictPublication, "rbRestrictPublication");
            this.rbRestrictPublication.Name = "rbRestrictPublication";
            this.rbRestrictPublication.TabStop = true;
            this.rbRestrictPublication.UseVisualStyleBackColor = true;
            // 
            // InitialPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "InitialPage";
            resources.ApplyResources(this, "$this");
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.groupBoxActions.ResumeLayout(false);
            this.groupBoxActions.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Label lblWizardDescription;
        private System.Windows.Forms.GroupBox groupBoxActions;
        private System.Windows.Forms.RadioButton rbEditExisting;
        private System.Windows.Forms.RadioButton rbRestrictAccessToFolder;
        private System.Windows.Forms.RadioButton rbProtectAFile;
        private System.Windows.Forms.RadioButton rbRestrictPublication;
    }
}
