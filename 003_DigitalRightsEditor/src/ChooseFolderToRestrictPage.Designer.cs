namespace DigitalRightsEditor
{
    partial class ChooseFolderToRestrictPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseFolderToRestrictPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblFilesCount = new System.Windows.Forms.Label();
            this.lblFilesSizes = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // txtFolder
            // 
            resources.ApplyResources(this.txtFolder, "txtFolder");
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Leave += new System.EventHandler(this.txtFolder_Leave);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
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
            // ChooseFolderToRestrictPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblFilesSizes);
            this.Controls.Add(this.lblFilesCount);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.lblDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "ChooseFolderToRestrictPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblFilesCount;
        private System.Windows.Forms.Label lblFilesSizes;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
