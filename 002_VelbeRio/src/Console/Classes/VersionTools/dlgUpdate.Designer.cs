namespace Console.Classes.VersionTools
{
    partial class dlgUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgUpdate));
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblProgressInfo = new System.Windows.Forms.Label();
            this.pbarProggress = new System.Windows.Forms.ProgressBar();
            this.tmrWorker = new System.Windows.Forms.Timer(this.components);
            this.lstLog = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(549, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblProgressInfo
            // 
            this.lblProgressInfo.AutoSize = true;
            this.lblProgressInfo.Location = new System.Drawing.Point(12, 17);
            this.lblProgressInfo.Name = "lblProgressInfo";
            this.lblProgressInfo.Size = new System.Drawing.Size(71, 15);
            this.lblProgressInfo.TabIndex = 1;
            this.lblProgressInfo.Text = "Initializing...";
            // 
            // pbarProggress
            // 
            this.pbarProggress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pbarProggress.Location = new System.Drawing.Point(15, 40);
            this.pbarProggress.Name = "pbarProggress";
            this.pbarProggress.Size = new System.Drawing.Size(528, 25);
            this.pbarProggress.TabIndex = 2;
            // 
            // tmrWorker
            // 
            this.tmrWorker.Enabled = true;
            this.tmrWorker.Interval = 500;
            this.tmrWorker.Tick += new System.EventHandler(this.tmrWorker_Tick);
            // 
            // lstLog
            // 
            this.lstLog.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstLog.FormattingEnabled = true;
            this.lstLog.Location = new System.Drawing.Point(15, 85);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(624, 264);
            this.lstLog.TabIndex = 3;
            this.lstLog.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstLog_DrawItem);
            this.lstLog.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lstLog_MeasureItem);
            // 
            // dlgUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 359);
            this.Controls.Add(this.lstLog);
            this.Controls.Add(this.pbarProggress);
            this.Controls.Add(this.lblProgressInfo);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "dlgUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZENSAREX Console Updater";
            this.Shown += new System.EventHandler(this.frmUpdate_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblProgressInfo;
        private System.Windows.Forms.ProgressBar pbarProggress;
        private System.Windows.Forms.Timer tmrWorker;
        private System.Windows.Forms.ListBox lstLog;
    }
}
