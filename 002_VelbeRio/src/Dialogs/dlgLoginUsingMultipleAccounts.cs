/*
 * Account chooser: the caller fills lvwAccounts, the user picks one row, and OK copies that row's
 * first and third cells into UserID and Password. OK is enabled only while exactly one row is
 * selected, which lets btnOK_Click index SelectedItems[0] directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// Lets the user pick one of the accounts linked to the login. The caller fills lvwAccounts
    /// with rows of user id, company and password (the password column has no width) and reads
    /// UserID and Password of the chosen row after OK.
    /// </summary>
    public class dlgLoginUsingMultipleAccounts : Form
    {
        public ListView lvwAccounts;
        public string UserID;
        public string Password;
        private ColumnHeader colUserID;
        private ColumnHeader colCompany;
        private ColumnHeader colPassword;
        private Label lblPrompt;
        private Button btnOK;
        private Button btnCancel;

        public dlgLoginUsingMultipleAccounts()
        {
            InitializeComponent();
            // Runs the handler once so OK starts disabled, because no row is selected yet.
            lvwAccounts_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void lvwAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lvwAccounts.SelectedItems.Count == 1;
        }

        private void lvwAccounts_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts as OK only when a row is selected.
            if (btnOK.Enabled)
            {
                btnOK.PerformClick();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes with DialogResult.OK; SubItems[2] is the zero-width
            // password column.
            ListViewItem item = lvwAccounts.SelectedItems[0];
            UserID = item.SubItems[0].Text;
            Password = item.SubItems[2].Text;
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.lvwAccounts = new ListView();
            this.colUserID = new ColumnHeader();
            this.colCompany = new ColumnHeader();
            this.colPassword = new ColumnHeader();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblPrompt
            //
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new Point(12, 12);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "This login gives access to several accounts. Choose one:";
            //
            // lvwAccounts
            //
            this.lvwAccounts.Columns.AddRange(new ColumnHeader[] { this.colUserID, this.colCompany, this.colPassword });
            this.lvwAccounts.FullRowSelect = true;
            this.lvwAccounts.HideSelection = false;
            this.lvwAccounts.Location = new Point(12, 36);
            this.lvwAccounts.MultiSelect = false;
            this.lvwAccounts.Name = "lvwAccounts";
            this.lvwAccounts.Size = new Size(420, 200);
            this.lvwAccounts.TabIndex = 1;
            this.lvwAccounts.UseCompatibleStateImageBehavior = false;
            this.lvwAccounts.View = View.Details;
            this.lvwAccounts.SelectedIndexChanged += new EventHandler(this.lvwAccounts_SelectedIndexChanged);
            this.lvwAccounts.DoubleClick += new EventHandler(this.lvwAccounts_DoubleClick);
            //
            // colUserID
            //
            this.colUserID.Text = "User ID";
            this.colUserID.Width = 150;
            //
            // colCompany
            //
            this.colCompany.Text = "Company";
            this.colCompany.Width = 245;
            //
            // colPassword
            //
            this.colPassword.Text = "";
            this.colPassword.Width = 0;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(276, 246);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Login";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(357, 246);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // dlgLoginUsingMultipleAccounts
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Gainsboro;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(444, 286);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvwAccounts);
            this.Controls.Add(this.lblPrompt);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgLoginUsingMultipleAccounts";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Choose account";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
