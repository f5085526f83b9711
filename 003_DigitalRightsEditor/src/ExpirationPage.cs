/*
 * Wizard page that edits the expiration policy of the DRM data held in the wizard context: whether
 * expiration is enforced, the expiration date, an optional warning some days ahead with its
 * message, and whether reading stays allowed after expiry with its own message. Show copies the
 * permissions and the expiration date into the controls, and IsGoNext validates them and writes
 * them back. UpdateUiState runs after loading and from each checkbox handler, and enables only the
 * inputs that matter for the current checkbox combination. In both directions, context.IsFileMode
 * decides whether the date belongs to DrmFileInfo or DrmFolderInfo.
 */
using System;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    public partial class ExpirationPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public ExpirationPage()
        {
            InitializeComponent();
        }

        public void Show(DrmSystemWizardContext context)
        {
            // The top-level expiration controls are made visible on every show, while lblBefore
            // and lblAfter are hidden each time.
            lblExpiration.Visible = dateExpiration.Visible = chkEnforceExpiration.Visible = lblDescription.Visible = true;
            lblBefore.Visible = lblAfter.Visible = false;

            chkEnforceExpiration.Checked = context.DrmFile.DrmPermissions.ForceExpirationPolicy;
            if (context.DrmFile.DrmPermissions.ForceExpirationPolicy)
            {
                // A null day count means the warning is off; the box then shows "0" and the
                // warning checkbox is cleared.
                chkWarnUserExpiration.Checked = context.DrmFile.DrmPermissions.WarnBeforeExpirationDays != null;
                txtWarnNumDays.Text = (context.DrmFile.DrmPermissions.WarnBeforeExpirationDays ?? 0).ToString();
                txtWarnExpirationMessage.Text = context.DrmFile.DrmPermissions.WarnExpirationMessage;
                chkReaderMayViewAfter.Checked = context.DrmFile.DrmPermissions.AllowedToViewAfterExpiration;
                txtAllowViewMessage.Text = context.DrmFile.DrmPermissions.AllowedToViewMessage;
                if (context.IsFileMode)
                {
                    // A missing expiration date falls back to the current time, because
                    // DateTimePicker.Value cannot hold null.
                    dateExpiration.Value = context.DrmFile.DrmFileInfo.DateExpiration ?? DateTime.Now;
                }
                else
                {
                    dateExpiration.Value = context.DrmFile.DrmFolderInfo.DateExpiration ?? DateTime.Now;
                }
            }
            else
            {
                // With the policy off, the controls are reset to defaults so nothing from an
                // earlier show remains.
                chkWarnUserExpiration.Checked = false;
                dateExpiration.Value = DateTime.Now;
                txtWarnNumDays.Text = @"0";
                txtWarnExpirationMessage.Text = string.Empty;
                chkReaderMayViewAfter.Checked = false;
                txtAllowViewMessage.Text = string.Empty;
            }

            // This runs after every Checked assignment so the enabled states match the loaded
            // values, since CheckedChanged does not fire when a value is set to what it already
            // was.
            UpdateUiState();
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // The message checks run first, so nothing is written to the context when a required
            // message is empty.
            if (!ValidateInput())
            {
                return false;
            }

            // If the day count is rejected below, this flag and the expiration date are already
            // stored in the context.
            context.DrmFile.DrmPermissions.ForceExpirationPolicy = chkEnforceExpiration.Checked;
            if (chkEnforceExpiration.Checked)
            {
                if (context.IsFileMode)
                {
                    context.DrmFile.DrmFileInfo.DateExpiration = dateExpiration.Value;
                }
                else
                {
                    context.DrmFile.DrmFolderInfo.DateExpiration = dateExpiration.Value;
                }
                if (chkWarnUserExpiration.Checked)
                {
                    // Empty text or a number above int.MaxValue fails TryParse, which shows an
                    // error and keeps the user on the page.
                    if (int.TryParse(txtWarnNumDays.Text, out int res) && res >= 0)
                    {
                        context.DrmFile.DrmPermissions.WarnBeforeExpirationDays = res;
                    }
                    else
                    {
                        Utilities.Error(Properties.Resources.Message_InvidNumberOfDays);
                        txtWarnNumDays.Focus();
                        txtWarnNumDays.SelectAll();
                        return false;
                    }
                }
                else
                {
                    // Unchecking the warning clears the day count, and Show reads a null count
                    // back as the warning being off.
                    context.DrmFile.DrmPermissions.WarnBeforeExpirationDays = null;
                }
                // Both messages are stored whenever expiration is enforced, even when their
                // checkbox is off.
                context.DrmFile.DrmPermissions.WarnExpirationMessage = txtWarnExpirationMessage.Text;
                context.DrmFile.DrmPermissions.AllowedToViewAfterExpiration = chkReaderMayViewAfter.Checked;
                context.DrmFile.DrmPermissions.AllowedToViewMessage = txtAllowViewMessage.Text;
            }
            else
            {
                // With expiration off, the date and every dependent setting are cleared so no
                // stale values stay in the model.
                if (context.IsFileMode)
                {
                    context.DrmFile.DrmFileInfo.DateExpiration = null;
                }
                else
                {
                    context.DrmFile.DrmFolderInfo.DateExpiration = null;
                }
                context.DrmFile.DrmPermissions.WarnBeforeExpirationDays = null;
                context.DrmFile.DrmPermissions.WarnExpirationMessage = null;
                context.DrmFile.DrmPermissions.AllowedToViewAfterExpiration = false;
                context.DrmFile.DrmPermissions.AllowedToViewMessage = null;
            }

            return true;
        }

        /// <summary>
        /// Going back is never blocked and does not save this page's edits.
        /// </summary>
        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle => Properties.Resources.PageTitle_Expiration;

        public string StepDescription => string.Empty;

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }

        /// <summary>
        /// Returns false and focuses the empty box when an enabled option lacks its message; both
        /// checks also require enforcement, so with it off any text passes.
        /// </summary>
        private bool ValidateInput()
        {
            if (chkEnforceExpiration.Checked && chkWarnUserExpiration.Checked && string.IsNullOrEmpty(txtWarnExpirationMessage.Text))
            {
                Utilities.Error(Properties.Resources.Message_BeforeExpMessageEmpty);
                txtWarnExpirationMessage.Focus();
                return false;
            }
            if (chkEnforceExpiration.Checked && chkReaderMayViewAfter.Checked && string.IsNullOrEmpty(txtAllowViewMessage.Text))
            {
                Utilities.Error(Properties.Resources.Message_AfterExpMessageEmpty);
                txtAllowViewMessage.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// First ties every dependent control to chkEnforceExpiration, then narrows the day count,
        /// warning message and after-expiry message to their own checkbox. Example: enforce on,
        /// warn off, view-after on leaves the day count and warning message disabled and the
        /// after-expiry message enabled.
        /// </summary>
        private void UpdateUiState()
        {
            chkWarnUserExpiration.Enabled = chkEnforceExpiration.Checked;
            chkReaderMayViewAfter.Enabled = chkEnforceExpiration.Checked;
            txtAllowViewMessage.Enabled = chkEnforceExpiration.Checked;
            txtWarnExpirationMessage.Enabled = chkEnforceExpiration.Checked;
            txtWarnNumDays.Enabled = chkEnforceExpiration.Checked;
            dateExpiration.Enabled = chkEnforceExpiration.Checked;

            txtWarnNumDays.Enabled = chkEnforceExpiration.Checked && chkWarnUserExpiration.Checked;
            txtWarnExpirationMessage.Enabled = chkEnforceExpiration.Checked && chkWarnUserExpiration.Checked;

            txtAllowViewMessage.Enabled = chkEnforceExpiration.Checked && chkReaderMayViewAfter.Checked;
        }

        private void chkEnforceExpiration_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }

        private void chkWarnUserExpiration_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }

        private void chkReaderMayViewAfter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }

        private void txtWarnNumDays_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key as handled drops it, so only digits and control keys such as
            // Backspace reach the box.
            e.Handled = !(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
        }
    }
}
