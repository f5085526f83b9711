namespace DigitalRightsEditor
{
    partial class GeneralFolderInfoPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralFolderInfoPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.lblFilesCount = new System.Windows.Forms.Label();
            this.lblFilesSizes = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.txtOwner = new System.Windows.Forms.TextBox();
            this.txtCopyright = new System.Windows.Forms.TextBox();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.txtRevision = new System.Windows.Forms.TextBox();
            this.txtMissionPlan = new System.Windows.Forms.TextBox();
            this.txtPartNumber = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lblFolderName
            // 
            resources.ApplyResources(this.lblFolderName, "lblFolderName");
            this.lblFolderName.Name = "lblFolderName";
            // 
            // lblFilesCount
            // 
            resources.ApplyResources(this.lblFilesCount, "lblFilesCount");
            this.lblFilesCount.Name = "lblFilesCount";
            // 
            // lblFilesSizes
            // 
            resources.ApplyResources(this.lblFilesSizes, "lblFilesSizes");
            this.lblFilesSizes.Name = "lblFilesSizes";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtFolder
            // 
            resources.ApplyResources(this.txtFolder, "txtFolder");
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            // 
            // txtOwner
            // 
            resources.ApplyResources(this.txtOwner, "txtOwner");
            this.txtOwner.Name = "txtOwner";
            // 
            // txtCopyright
            // 
            resources.ApplyResources(this.txtCopyright, "txtCopyright");
            this.txtCopyright.Name = "txtCopyright";
            // 
            // txtAuthor
            // 
            resources.ApplyResources(this.txtAuthor, "txtAuthor");
            this.txtAuthor.Name = "txtAuthor";
            // 
            // txtRevision
            // 
            resources.ApplyResources(this.txtRevision, "txtRevision");
            this.txtRevision.Name = "txtRevision";
            // 
            // txtMissionPlan
            // 
            resources.ApplyResources(this.txtMissionPlan, "txtMissionPlan");
            this.txtMissionPlan.Name = "txtMissionPlan";
            // 
            // txtPartNumber
            // 
            resources.ApplyResources(this.txtPartNumber, "txtPartNumber");
            this.txtPartNumber.Name = "txtPartNumber";
            // 
            // GeneralFolderInfoPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.lblFilesCount);
            this.Controls.Add(this.lblFilesSizes);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.txtOwner);
            this.Controls.Add(this.txtCopyright);
            this.Controls.Add(this.txtAuthor);
            this.Controls.Add(this.txtRevision);
            this.Controls.Add(this.txtMissionPlan);
            this.Controls.Add(this.txtPartNumber);
            resources.ApplyResources(this, "$this");
            this.Name = "GeneralFolderInfoPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblFolderName;
        private System.Windows.Forms.Label lblFilesCount;
        private System.Windows.Forms.Label lblFilesSizes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.TextBox txtOwner;
        private System.Windows.Forms.TextBox txtCopyright;
        private System.Windows.Forms.TextBox txtAuthor;
        private System.Windows.Forms.TextBox txtRevision;
        private System.Windows.Forms.TextBox txtMissionPlan;
        private System.Windows.Forms.TextBox txtPartNumber;
    }
}
