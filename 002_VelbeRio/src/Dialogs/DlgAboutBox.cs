/*
 * Builds an About dialog from the application's assembly attributes and the installer code passed
 * in. The public constructor uses the default splash image, and subclasses supply their own
 * through the protected one.
 */
using VelbeRio.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// About box: product name, version, company and the installer code, under the splash image of
    /// the brand. The branded About boxes derive from it and pass their own image.
    /// </summary>
    public class DlgAboutBox : Form
    {
        private PictureBox picLogo;
        private Label lblProductName;
        private Label lblVersion;
        private Label lblCompany;
        private Label lblCodeId;
        private Button btnOK;

        public DlgAboutBox(string installerCodeId) : this(installerCodeId, Resources.FrontScreen)
        {
        }

        protected DlgAboutBox(string installerCodeId, Image logo)
        {
            InitializeComponent();

            picLogo.Image = logo;
            lblProductName.Text = Application.ProductName;
            lblVersion.Text = "Version " + Application.ProductVersion;
            lblCompany.Text = Application.CompanyName;
            lblCodeId.Text = "Installation: " + installerCodeId;
            Text = "About " + Application.ProductName;
        }

        /// <summary>
        /// The single button is both accept and cancel button, so Enter and Esc both close the
        /// dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.picLogo = new PictureBox();
            this.lblProductName = new Label();
            this.lblVersion = new Label();
            this.lblCompany = new Label();
            this.lblCodeId = new Label();
            this.btnOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            //
            // picLogo
            //
            this.picLogo.Location = new Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(396, 120);
            this.picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            //
            // lblProductName
            //
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new Point(12, 145);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.TabIndex = 1;
            //
            // lblVersion
            //
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(12, 170);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabIndex = 2;
            //
            // lblCompany
            //
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new Point(12, 192);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.TabIndex = 3;
            //
            // lblCodeId
            //
            this.lblCodeId.AutoSize = true;
            this.lblCodeId.Location = new Point(12, 214);
            this.lblCodeId.Name = "lblCodeId";
            this.lblCodeId.TabIndex = 4;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(333, 220);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // DlgAboutBox
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(420, 260);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblCodeId);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.picLogo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
