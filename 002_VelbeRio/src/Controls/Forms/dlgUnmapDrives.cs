/*
 * Lists mapped drives with check boxes and closes with a DialogResult naming the choice; after Yes
 * the caller reads SelectedDrives. Unmap selected is enabled only while at least one drive is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VelbeRio.Core.MapDrive;

namespace VelbeRio.Controls.Forms
{
    /// <summary>
    /// Asks which mapped drives to unmap: OK = all, Yes = the checked ones (SelectedDrives),
    /// Cancel = none.
    /// </summary>
    public class dlgUnmapDrives : Form
    {
        private CheckedListBox lstDrives;
        private Button btnUnmapSelected;
        private Button btnUnmapAll;
        private Button btnCancel;

        public dlgUnmapDrives(List<MappedDrive> drives)
        {
            InitializeComponent();
            lstDrives.Items.AddRange(drives.ToArray());
            // Null event args set the starting state: nothing is checked yet, so Unmap selected
            // starts disabled.
            lstDrives_ItemCheck(this, null);
        }

        /// <summary>
        /// A copy, so the caller may remove the drives from its own list while going through it.
        /// </summary>
        public IEnumerable<MappedDrive> SelectedDrives
        {
            get { return lstDrives.CheckedItems.Cast<MappedDrive>().ToList(); }
        }

        private void lstDrives_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the check state changes, so the new state is counted here.
            int count = lstDrives.CheckedItems.Count;
            // Example: with one drive checked, unchecking it gives 1 − 1 = 0 and disables the
            // button.
            if (e != null)
                count += e.NewValue == CheckState.Checked ? 1 : -1;
            btnUnmapSelected.Enabled = count > 0;
        }

        private void InitializeComponent()
        {
            this.lstDrives = new CheckedListBox();
            this.btnUnmapSelected = new Button();
            this.btnUnmapAll = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lstDrives
            //
            this.lstDrives.CheckOnClick = true;
            this.lstDrives.Location = new Point(12, 12);
            this.lstDrives.Name = "lstDrives";
            this.lstDrives.Size = new Size(460, 154);
            this.lstDrives.TabIndex = 0;
            this.lstDrives.ItemCheck += new ItemCheckEventHandler(this.lstDrives_ItemCheck);
            //
            // btnUnmapSelected
            //
            this.btnUnmapSelected.DialogResult = DialogResult.Yes;
            this.btnUnmapSelected.Location = new Point(12, 178);
            this.btnUnmapSelected.Name = "btnUnmapSelected";
            this.btnUnmapSelected.Size = new Size(150, 28);
            this.btnUnmapSelected.TabIndex = 1;
            this.btnUnmapSelected.Text = "Unmap selected";
            //
            // btnUnmapAll
            //
            this.btnUnmapAll.DialogResult = DialogResult.OK;
            this.btnUnmapAll.Location = new Point(168, 178);
            this.btnUnmapAll.Name = "btnUnmapAll";
            this.btnUnmapAll.Size = new Size(150, 28);
            this.btnUnmapAll.TabIndex = 2;
            this.btnUnmapAll.Text = "Unmap all";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(372, 178);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            //
            // dlgUnmapDrives
            //
            this.AcceptButton = this.btnUnmapSelected;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 218);
            this.Controls.Add(this.lstDrives);
            this.Controls.Add(this.btnUnmapSelected);
            this.Controls.Add(this.btnUnmapAll);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgUnmapDrives";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Unmap drives";
            this.ResumeLayout(false);
        }
    }
}
