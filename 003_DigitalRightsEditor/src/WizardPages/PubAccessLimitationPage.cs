/*
 * Wizard page for publication access limits: whether they are enforced, an optional warning with a
 * day count and message, and a denial after a number of days without syncing, with its own
 * message. Show first enables the page only for publications, then copies
 * context.DrmFile.DrmPermissions into the controls. IsGoNext validates the input and writes it
 * back, setting unused fields to null. UpdateUiState ties the enabled states and default texts to
 * the check boxes. It runs from Show and whenever the enforce or warn box changes. Every method
 * that reads the context needs context.DrmFile to be non-null.
 */
using System;
using System.Windows.Forms;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor.WizardPages
{
    public partial class PubAccessLimitationPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public PubAccessLimitationPage()
        {
            InitializeComponent();
        }

        public string StepTitle
        {
            get { return Resources.PageTitle_PubAccessLimitation; }
        }

        public string StepDescription
        {
            get { return string.Empty; }
        }

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            // ValidateInput only checks that the messages are not empty; the day counts are
            // checked below.
            if (!ValidateInput())
                return false;

            // The flag is stored before the day counts are parsed, so a rejected count returns
            // false with this value already updated.
            context.DrmFile.DrmPermissions.ForcePubAccessLimitation = chkEnforcePubAccessLimitation.Checked;

            if (chkEnforcePubAccessLimitation.Checked)
            {
                if (chkWarnUser.Checked)
                {
                    int numDaysBeforeAccessDenied;
                    // The KeyPress filters act only on typed keys, so text pasted into the box
                    // still reaches this check. TryParse fails on empty text or on values beyond
                    // Int32.MaxValue, such as "3000000000". A pasted "-1" parses but is refused by
                    // the >= 0 test.
                    if (Int32.TryParse(txtWarnDaysBeforeAccessDenied.Text, out numDaysBeforeAccessDenied) &&
                        numDaysBeforeAccessDenied >= 0)
                    {
                        context.DrmFile.DrmPermissions.PubAccessWarningDaysBeforeAccessDenied = numDaysBeforeAccessDenied;
                    }
                    else
                    {
                        Utilities.Error(Resources.Message_InvidNumberOfDays);
                        txtWarnDaysBeforeAccessDenied.Focus();
                        txtWarnDaysBeforeAccessDenied.SelectAll();
                        return false;
                    }

                    context.DrmFile.DrmPermissions.PubAccessWarningMessageBeforeAccessDenied = txtWarnPubAccessMessage.Text;
                }
                else
                {
                    context.DrmFile.DrmPermissions.PubAccessWarningDaysBeforeAccessDenied = null;
                    context.DrmFile.DrmPermissions.PubAccessWarningMessageBeforeAccessDenied = null;
                }

                if (chkEnforcePubAccessLimitation.Checked)
                {
                    // The no-sync day count is required whenever enforcement is on. The state of
                    // chkAccessDeniedIfNoSync is not consulted here.
                    int numberOfDaysPermissionCanBeUnsynched;
                    if (Int32.TryParse(txtAccessDeniedIfNoSyncDays.Text, out numberOfDaysPermissionCanBeUnsynched) && 
                        numberOfDaysPermissionCanBeUnsynched >= 0)
                    {
                        context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncDays = numberOfDaysPermissionCanBeUnsynched;
                    }
                    else
                    {
                        Utilities.Error(Resources.Message_InvidNumberOfDays);
                        txtAccessDeniedIfNoSyncDays.Focus();
                        txtAccessDeniedIfNoSyncDays.SelectAll();
                        return false;
                    }

                    context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncMessage = txtAccessDeniedIfNoSyncMessage.Text;
                }
                else
                {
                    context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncDays = null;
                    context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncMessage = null;
                }
            }
            else
            {
                // With enforcement off, all four limit fields are cleared, so no stale warning or
                // denial values remain in the permissions.
                context.DrmFile.DrmPermissions.PubAccessWarningDaysBeforeAccessDenied = null;
                context.DrmFile.DrmPermissions.PubAccessWarningMessageBeforeAccessDenied = null;

                context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncDays = null;
                context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncMessage = null;
            }
            return true;
        }

        private bool ValidateInput()
        {
            // UpdateUiState fills default messages when a box is checked, so this fails only when
            // the user has cleared the text.
            if (chkEnforcePubAccessLimitation.Checked && chkWarnUser.Checked && string.IsNullOrEmpty(txtWarnPubAccessMessage.Text))
            {
                Utilities.Error(Resources.Message_PubAccessWarningPeriod);
                txtWarnPubAccessMessage.Focus();
                return false;
            }

            if (chkEnforcePubAccessLimitation.Checked && chkAccessDeniedIfNoSync.Checked && string.IsNullOrEmpty(txtAccessDeniedIfNoSyncMessage.Text))
            {
                Utilities.Error(Resources.Message_PubAccessAccessDenied);
                txtAccessDeniedIfNoSyncMessage.Focus();
                return false;
            }
            return true;   
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public void Show(DrmSystemWizardContext context)
        {
            // This must run first because the next line reads the Enabled value it sets.
            EnableUIIfPublication(context);

            chkEnforcePubAccessLimitation.Visible = true;
            // A disabled page shows the box unchecked whatever is stored. For a stored true on a
            // non-publication, IsGoNext then writes false and nulls the four fields.
            chkEnforcePubAccessLimitation.Checked = Enabled && context.DrmFile.DrmPermissions.ForcePubAccessLimitation;

            // The branch tests the stored flag, not the check box, so a disabled page still loads
            // the stored days and messages.
            if (context.DrmFile.DrmPermissions.ForcePubAccessLimitation)
            {
                chkWarnUser.Checked = context.DrmFile.DrmPermissions.PubAccessWarningDaysBeforeAccessDenied != null;
                // A null count shows as empty text; UpdateUiState then puts in the default if the
                // warning box is checked.
                txtWarnDaysBeforeAccessDenied.Text = context.DrmFile.DrmPermissions.PubAccessWarningDaysBeforeAccessDenied != null ? context.DrmFile.DrmPermissions.PubAccessWarningDaysBeforeAccessDenied.ToString() : string.Empty;
                txtWarnPubAccessMessage.Text = context.DrmFile.DrmPermissions.PubAccessWarningMessageBeforeAccessDenied;

                chkAccessDeniedIfNoSync.Checked = chkEnforcePubAccessLimitation.Checked;
                txtAccessDeniedIfNoSyncDays.Text = context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncDays != null ? context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncDays.ToString() : string.Empty;
                txtAccessDeniedIfNoSyncMessage.Text = context.DrmFile.DrmPermissions.PubAccessDeniedIfNoSyncMessage;
            }
            else
            {
                chkWarnUser.Checked = false;
                txtWarnDaysBeforeAccessDenied.Text = string.Empty;
                txtWarnPubAccessMessage.Text = string.Empty;

                chkAccessDeniedIfNoSync.Checked = false;
                txtAccessDeniedIfNoSyncDays.Text = string.Empty;
                txtAccessDeniedIfNoSyncMessage.Text = string.Empty;
            }

            // This runs after the values are loaded, so defaults only fill fields that are still
            // empty.
            UpdateUiState();
        }

        private void EnableUIIfPublication(DrmSystemWizardContext context)
        {
            if (context.IsEditDrmMode)
            {
                // In edit mode the page is disabled when there is no folder info. A null
                // IsPublication counts as a publication and enables the page.
                Enabled = (context.DrmFile.DrmFolderInfo != null) ? (context.DrmFile.DrmFolderInfo.IsPublication != null ? context.DrmFile.DrmFolderInfo.IsPublication.Value : true) : false;
            }
            else
            {
                // HasFlag is true only when the mode contains every bit of RestrictPublication.
                Enabled = context.Mode.HasFlag(DrmWizardMode.RestrictPublication);
            }
        }

        /// <summary>
        /// Enabled states follow the check boxes. Day counts and messages get defaults only when
        /// the text is empty, so typed values survive toggling. For example, unchecking and
        /// rechecking warn keeps a typed "5" instead of resetting it to "2".
        /// </summary>
        private void UpdateUiState()
        {
            chkWarnUser.Enabled = chkEnforcePubAccessLimitation.Checked;
            lblWarnUser.Enabled = chkEnforcePubAccessLimitation.Checked;
            txtWarnDaysBeforeAccessDenied.Enabled = chkEnforcePubAccessLimitation.Checked && chkWarnUser.Checked;
            txtWarnPubAccessMessage.Enabled = chkEnforcePubAccessLimitation.Checked && chkWarnUser.Checked;

            chkAccessDeniedIfNoSync.Enabled = chkEnforcePubAccessLimitation.Checked;
            label2.Enabled = chkEnforcePubAccessLimitation.Checked;
            // The denial box always mirrors enforcement. It is set before the next line, so that
            // line sees the new value.
            chkAccessDeniedIfNoSync.Checked = chkEnforcePubAccessLimitation.Checked;
            txtAccessDeniedIfNoSyncDays.Enabled = chkEnforcePubAccessLimitation.Checked && chkAccessDeniedIfNoSync.Checked;
            txtAccessDeniedIfNoSyncMessage.Enabled = chkEnforcePubAccessLimitation.Checked;

            if (chkWarnUser.Checked && string.IsNullOrEmpty(txtWarnDaysBeforeAccessDenied.Text))
            {
                txtWarnDaysBeforeAccessDenied.Text = @"2"; // '2' is an arbitrary, nice looking default value
            }
            if (chkAccessDeniedIfNoSync.Checked && string.IsNullOrEmpty(txtAccessDeniedIfNoSyncDays.Text))
            {
                txtAccessDeniedIfNoSyncDays.Text = @"15"; // '15' is an arbitrary ,nice looking default value
            }
            if (chkWarnUser.Checked && string.IsNullOrEmpty(txtWarnPubAccessMessage.Text))
            {
                txtWarnPubAccessMessage.Text = @"Please sync soon to preserve access to this publication.";
            }
            if (chkAccessDeniedIfNoSync.Checked && string.IsNullOrEmpty(txtAccessDeniedIfNoSyncMessage.Text))
            {
                txtAccessDeniedIfNoSyncMessage.Text = @"You have exceeded the maximum number of days this pub may be accessed without syncing. Tap the Sync button to access this publication.";
            }
        }

        private void chkEnforcePubAccessLimitation_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }

        private void chkWarnUser_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }

        private void chkAccessDeniedIfNoSync_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Digits pass, and so do control characters such as Backspace; all other keys are
        /// suppressed. char.IsDigit also accepts Unicode digits outside 0-9, which then fail
        /// TryParse in IsGoNext.
        /// </summary>
        private void txtWarnDaysBeforeAccessDenied_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        private void txtAccessDeniedDays_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

    }
}
