namespace DigitalRightsEditor
{
    partial class DescriptionAndLegalPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DescriptionAndLegalPage));
            this.label1 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblLegal = new System.Windows.Forms.Label();
            this.txtLegal = new System.Windows.Forms.TextBox();
            this.chkShowDescription = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // lblLegal
            // 
            resources.ApplyResources(this.lblLegal, "lblLegal");
            this.lblLegal.Name = "lblLegal";
            // 
            // txtLegal
            // 
            this.txtLegal.AcceptsReturn = true;
            resources.ApplyResources(this.txtLegal, "txtLegal");
            this.txtLegal.Name = "txtLegal";
            // 
            // chkShowDescription
            // 
            resources.ApplyResources(this.chkShowDescription, "chkShowDescription");
            this.chkShowDescription.Name = "chkShowDescription";
            this.chkShowDescription.UseVisualStyleBackColor = true;
            // 
            // DescriptionAndLegalPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.chkShowDescription);
            this.Controls.Add(this.lblLegal);
            this.Controls.Add(this.txtLegal);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "DescriptionAndLegalPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblLegal;
        private System.Windows.Forms.TextBox txtLegal;
        private System.Windows.Forms.CheckBox chkShowDescription;
    }
}
