using System.Drawing;
using System.Windows.Forms;
using NLog;

namespace DigitalRightsEditor
{
    partial class GeneralFileInfoPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralFileInfoPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblFileModified = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblFileChecksum = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.txtChecksum = new System.Windows.Forms.TextBox();
            this.txtOwner = new System.Windows.Forms.TextBox();
            this.txtCopyright = new System.Windows.Forms.TextBox();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.txtRevision = new System.Windows.Forms.TextBox();
            this.txtMissionPlan = new System.Windows.Forms.TextBox();
            this.txtPartNumber = new System.Windows.Forms.TextBox();
            this.panelDates = new System.Windows.Forms.Panel();
            this.dtpModificationTime = new System.Windows.Forms.DateTimePicker();
            this.dtpModificationDate = new System.Windows.Forms.DateTimePicker();
            this.tableLayoutPanel.SuspendLayout();
            this.panelDates.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.lblFileSize, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.lblFileName, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label4, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.label5, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.label6, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.label7, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.label8, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.label9, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.txtFile, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.txtSize, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.txtOwner, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.txtCopyright, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.txtAuthor, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.txtRevision, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.txtMissionPlan, 3, 4);
            this.tableLayoutPanel.Controls.Add(this.txtPartNumber, 3, 5);
            this.tableLayoutPanel.Controls.Add(this.lblFileChecksum, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.lblFileModified, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.txtChecksum, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.panelDates, 1, 4);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // lblFileSize
            // 
            resources.ApplyResources(this.lblFileSize, "lblFileSize");
            this.lblFileSize.Name = "lblFileSize";
            // 
            // lblFileModified
            // 
            resources.ApplyResources(this.lblFileModified, "lblFileModified");
            this.lblFileModified.Name = "lblFileModified";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // lblFileChecksum
            // 
            resources.ApplyResources(this.lblFileChecksum, "lblFileChecksum");
            this.lblFileChecksum.Name = "lblFileChecksum";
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
            // txtFile
            // 
            resources.ApplyResources(this.txtFile, "txtFile");
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            // 
            // txtSize
            // 
            resources.ApplyResources(this.txtSize, "txtSize");
            this.txtSize.Name = "txtSize";
            this.txtSize.ReadOnly = true;
            // 
            // txtChecksum
            // 
            resources.ApplyResources(this.txtChecksum, "txtChecksum");
            this.txtChecksum.Name = "txtChecksum";
            this.txtChecksum.ReadOnly = true;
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
            // panelDates
            // 
            this.panelDates.Controls.Add(this.dtpModificationTime);
            this.panelDates.Controls.Add(this.dtpModificationDate);
            resources.ApplyResources(this.panelDates, "panelDates");
            this.panelDates.Name = "panelDates";
            // 
            // dtpModificationTime
            // 
            this.dtpModificationTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dtpModificationTime, "dtpModificationTime");
            this.dtpModificationTime.Name = "dtpModificationTime";
            this.dtpModificationTime.ShowUpDown = true;
            // 
            // dtpModificationDate
            // 
            this.dtpModificationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpModificationDate, "dtpModificationDate");
            this.dtpModificationDate.Name = "dtpModificationDate";
            // 
            // GeneralFileInfoPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.lblDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "GeneralFileInfoPage";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelDates.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label lblFileSize;
        private System.Windows.Forms.Label lblFileModified;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblFileChecksum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.TextBox txtSize;
        private System.Windows.Forms.TextBox txtChecksum;
        private System.Windows.Forms.TextBox txtOwner;
        private System.Windows.Forms.TextBox txtCopyright;
        private System.Windows.Forms.TextBox txtAuthor;
        private System.Windows.Forms.TextBox txtRevision;
        private System.Windows.Forms.TextBox txtMissionPlan;
        private System.Windows.Forms.TextBox txtPartNumber;
        private System.Windows.Forms.Panel panelDates;
        private System.Windows.Forms.DateTimePicker dtpModificationTime;
        private System.Windows.Forms.DateTimePicker dtpModificationDate;
    }
}
