namespace DigitalRightsEditor
{
    partial class EncryptionPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncryptionPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupBoxPin = new System.Windows.Forms.GroupBox();
            this.btnGeneratePin = new System.Windows.Forms.Button();
            this.txtPin = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbPinAllTheTime = new System.Windows.Forms.RadioButton();
            this.rbPinFirstTime = new System.Windows.Forms.RadioButton();
            this.rbPinAutomatic = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkAllowToExportToApps = new System.Windows.Forms.CheckBox();
            this.chkForceDecryptionEveryRead = new System.Windows.Forms.CheckBox();
            this.chkAllowPrint = new System.Windows.Forms.CheckBox();
            this.chkAllowAnnotate = new System.Windows.Forms.CheckBox();
            this.chkAllowText = new System.Windows.Forms.CheckBox();
            this.chkAllowExport = new System.Windows.Forms.CheckBox();
            this.chkAllowUpload = new System.Windows.Forms.CheckBox();
            this.chkAllowEmail = new System.Windows.Forms.CheckBox();
            this.chkAllowEmailAll = new System.Windows.Forms.CheckBox();
            this.chkAllowPrintAll = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxPin.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // groupBoxPin
            // 
            this.groupBoxPin.Controls.Add(this.btnGeneratePin);
            this.groupBoxPin.Controls.Add(this.txtPin);
            this.groupBoxPin.Controls.Add(this.label1);
            this.groupBoxPin.Controls.Add(this.rbPinAllTheTime);
            this.groupBoxPin.Controls.Add(this.rbPinFirstTime);
            this.groupBoxPin.Controls.Add(this.rbPinAutomatic);
            resources.ApplyResources(this.groupBoxPin, "groupBoxPin");
            this.groupBoxPin.Name = "groupBoxPin";
            this.groupBoxPin.TabStop = false;
            // 
            // btnGeneratePin
            // 
            resources.ApplyResources(this.btnGeneratePin, "btnGeneratePin");
            this.btnGeneratePin.Name = "btnGeneratePin";
            this.btnGeneratePin.UseVisualStyleBackColor = true;
            this.btnGeneratePin.Click += new System.EventHandler(this.btnGeneratePin_Click);
            // 
            // txtPin
            // 
            resources.ApplyResources(this.txtPin, "txtPin");
            this.txtPin.Name = "txtPin";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rbPinAllTheTime
            // 
            resources.ApplyResources(this.rbPinAllTheTime, "rbPinAllTheTime");
            this.rbPinAllTheTime.Name = "rbPinAllTheTime";
            this.rbPinAllTheTime.TabStop = true;
            this.rbPinAllTheTime.UseVisualStyleBackColor = true;
            // 
            // rbPinFirstTime
            // 
            resources.ApplyResources(this.rbPinFirstTime, "rbPinFirstTime");
            this.rbPinFirstTime.Name = "rbPinFirstTime";
            this.rbPinFirstTime.TabStop = true;
            this.rbPinFirstTime.UseVisualStyleBackColor = true;
            // 
            // rbPinAutomatic
            // 
            resources.ApplyResources(this.rbPinAutomatic, "rbPinAutomatic");
            this.rbPinAutomatic.Name = "rbPinAutomatic";
            this.rbPinAutomatic.TabStop = true;
            this.rbPinAutomatic.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // chkAllowToExportToApps
            // 
            resources.ApplyResources(this.chkAllowToExportToApps, "chkAllowToExportToApps");
            this.chkAllowToExportToApps.Name = "chkAllowToExportToApps";
            this.chkAllowToExportToApps.UseVisualStyleBackColor = true;
            // 
            // chkForceDecryptionEveryRead
            // 
            resources.ApplyResources(this.chkForceDecryptionEveryRead, "chkForceDecryptionEveryRead");
            this.chkForceDecryptionEveryRead.Name = "chkForceDecryptionEveryRead";
            this.chkForceDecryptionEveryRead.UseVisualStyleBackColor = true;
            // 
            // chkAllowPrint
            // 
            resources.ApplyResources(this.chkAllowPrint, "chkAllowPrint");
            this.chkAllowPrint.Name = "chkAllowPrint";
            this.chkAllowPrint.UseVisualStyleBackColor = true;
            // 
            // chkAllowAnnotate
            // 
            resources.ApplyResources(this.chkAllowAnnotate, "chkAllowAnnotate");
            this.chkAllowAnnotate.Name = "chkAllowAnnotate";
            this.chkAllowAnnotate.UseVisualStyleBackColor = true;
            // 
            // chkAllowText
            // 
            resources.ApplyResources(this.chkAllowText, "chkAllowText");
            this.chkAllowText.Name = "chkAllowText";
            this.chkAllowText.UseVisualStyleBackColor = true;
            // 
            // chkAllowExport
            // 
            resources.ApplyResources(this.chkAllowExport, "chkAllowExport");
            this.chkAllowExport.Name = "chkAllowExport";
            this.chkAllowExport.UseVisualStyleBackColor = true;
            // 
            // chkAllowUpload
            // 
            resources.ApplyResources(this.chkAllowUpload, "chkAllowUpload");
            this.chkAllowUpload.Name = "chkAllowUpload";
            this.chkAllowUpload.UseVisualStyleBackColor = true;
            // 
            // chkAllowEmail
            // 
            resources.ApplyResources(this.chkAllowEmail, "chkAllowEmail");
            this.chkAllowEmail.Name = "chkAllowEmail";
            this.chkAllowEmail.UseVisualStyleBackColor = true;
            // 
            // chkAllowEmailAll
            // 
            resources.ApplyResources(this.chkAllowEmailAll, "chkAllowEmailAll");
            this.chkAllowEmailAll.Name = "chkAllowEmailAll";
            this.chkAllowEmailAll.UseVisualStyleBackColor = true;
            // 
            // chkAllowPrintAll
            // 
            resources.ApplyResources(this.chkAllowPrintAll, "chkAllowPrintAll");
            this.chkAllowPrintAll.Name = "chkAllowPrintAll";
            this.chkAllowPrintAll.UseVisualStyleBackColor = true;
            // 
            // EncryptionPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.chkAllowEmailAll);
            this.Controls.Add(this.chkAllowPrintAll);
            this.Controls.Add(this.chkAllowEmail);
            this.Controls.Add(this.chkAllowUpload);
            this.Controls.Add(this.chkAllowExport);
            this.Controls.Add(this.chkAllowText);
            this.Controls.Add(this.chkAllowAnnotate);
            this.Controls.Add(this.chkAllowPrint);
            this.Controls.Add(this.chkForceDecryptionEveryRead);
            this.Controls.Add(this.chkAllowToExportToApps);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBoxPin);
            this.Controls.Add(this.lblDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "EncryptionPage";
            this.groupBoxPin.ResumeLayout(false);
            this.groupBoxPin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.GroupBox groupBoxPin;
        private System.Windows.Forms.MaskedTextBox txtPin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbPinAllTheTime;
        private System.Windows.Forms.RadioButton rbPinFirstTime;
        private System.Windows.Forms.RadioButton rbPinAutomatic;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkAllowToExportToApps;
        private System.Windows.Forms.CheckBox chkForceDecryptionEveryRead;
        private System.Windows.Forms.Button btnGeneratePin;
        private System.Windows.Forms.CheckBox chkAllowPrint;
        private System.Windows.Forms.CheckBox chkAllowAnnotate;
        private System.Windows.Forms.CheckBox chkAllowText;
        private System.Windows.Forms.CheckBox chkAllowExport;
        private System.Windows.Forms.CheckBox chkAllowUpload;
        private System.Windows.Forms.CheckBox chkAllowEmail;
        private System.Windows.Forms.CheckBox chkAllowEmailAll;
        private System.Windows.Forms.CheckBox chkAllowPrintAll;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

    }
}
