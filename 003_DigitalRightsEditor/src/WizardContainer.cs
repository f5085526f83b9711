using System;
using System.Windows.Forms;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor
{
    /// <summary>
    /// The wizard window: a header with the step title, the page area and the button row. The
    /// buttons only call the controller; page checks run in the controller when a page is left.
    /// </summary>
    public partial class WizardContainer : Form, IWizard<DrmSystemWizardContext>
    {
        private DrmSystemWizardController controller;

        public WizardContainer()
        {
            InitializeComponent();
            Text = Resources.Caption_GeneralApplicationTitle;
        }

        public void SetController(DrmSystemWizardController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Called before the page's Show. Adapter pages have no title of their own, so the title
        /// comes from the control that is hosted.
        /// </summary>
        public void ShowPage(IWizardPage<DrmSystemWizardContext> page)
        {
            Control control = page.GetControl(controller.WizardContext);
            if (!contentPanel.Controls.Contains(control))
            {
                control.Dock = DockStyle.Fill;
                contentPanel.Controls.Add(control);
            }
            control.Visible = true;

            lblStepTitle.Text = (control as IWizardPage<DrmSystemWizardContext>)?.StepTitle ?? page.StepTitle;
            lblStepDescription.Text = (control as IWizardPage<DrmSystemWizardContext>)?.StepDescription ?? page.StepDescription;
        }

        /// <summary>
        /// Hides whatever the page area shows; asking an adapter page for its control could pick
        /// another page once the context has changed.
        /// </summary>
        public void HidePage(IWizardPage<DrmSystemWizardContext> page)
        {
            foreach (Control control in contentPanel.Controls)
            {
                control.Visible = false;
            }
        }

        public void SetButtons(WizardButtons visibleButtons)
        {
            btnPrev.Visible = visibleButtons.HasFlag(WizardButtons.Prev);
            btnNext.Visible = visibleButtons.HasFlag(WizardButtons.Next);
            btnFinish.Visible = visibleButtons.HasFlag(WizardButtons.Finish);
            btnRestart.Visible = visibleButtons.HasFlag(WizardButtons.Restart);
            btnClose.Visible = visibleButtons.HasFlag(WizardButtons.Close);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            controller.Prev();
        }

        /// <summary>
        /// Finish moves on like Next: the summary page saves in its IsGoNext.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            controller.Next();
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            Text = Resources.Caption_GeneralApplicationTitle;
            controller.RestartWizard();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
