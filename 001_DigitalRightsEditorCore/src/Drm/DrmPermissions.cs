using System;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Represents the permissions available in the DRM file.
    /// </summary>
    [Serializable]
    public class DrmPermissions
    {
        // NOTE: When adding new default enabled properties (that is properties that should be enabled by default),
        // initialize their fields to true here.
        private bool allowAnnotate = true;
        /// <summary>
        /// XmlSerializer builds objects through the default constructor and sets only the elements
        /// present. An older file missing one of these elements therefore keeps the true default
        /// rather than false.
        /// </summary>
        private bool allowText = true;
        private bool allowUpload = true;

        /// <summary>
        /// Gets or sets a value indicating whether printing is allowed.
        /// </summary>
        /// <value>
        /// True if printing is allowed; otherwise false.
        /// </value>
        public bool AllowPrint
        {
            get { return allowPrint; }
            set { allowPrint = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all print options are allowed.
        /// </summary>
        /// <remarks>
        /// If false, will only AllowPrint and AllowAnnotations.
        /// If true, will allow printing of all aids (revision summary, user annotations and timestamps).
        /// </remarks>
        /// <value>
        /// True if all print options are allowed; otherwise false.
        /// </value>
        public bool AllowPrintAll
        {
            get { return allowPrintAll; }
            set { allowPrintAll = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether annotations are allowed.
        /// </summary>
        public bool AllowAnnotate
        {
            get { return allowAnnotate; }
            set { allowAnnotate = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether copying text from the PDF document is allowed.
        /// </summary>
        /// <remarks>
        /// This portion of the DRM is always encrypted, regardless of whether DRM security is enabled.
        /// </remarks>
        public bool AllowText
        {
            get { return allowText; }
            set { allowText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether saving of the file to the Android device is allowed.
        /// </summary>
        public bool AllowExport
        {
            get { return allowExport; }
            set { allowExport = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether uploading user feedback to the server is allowed.
        /// </summary>
        public bool AllowUpload
        {
            get { return allowUpload; }
            set { allowUpload = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether sending of email with the current document is allowed.
        /// </summary>
        public bool AllowEmail
        {
            get { return allowEmail; }
            set { allowEmail = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether sending the entire document is allowed.
        /// </summary>
        /// <remarks>
        /// If true and AllowEmail is true, the email client will attempt to attach the PDF document
        /// to the email. If false, only what the user has annotated over (in the mobile app) will be
        /// attached to the email.
        /// </remarks>
        public bool AllowEmailAll
        {
            get { return allowEmailAll; }
            // Nothing here ties this value to AllowEmail; both are stored independently.
            set { allowEmailAll = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether unencrypted export to other apps is allowed.
        /// </summary>
        /// <remarks>
        /// In order for this option to work, AllowExport must be true.
        /// </remarks>
        /// <value>
        /// True if unencrypted export is allowed; otherwise false.
        /// </value>
        public bool AllowToExportToApps
        {
            get { return allowToExportToApps; }
            // Nothing here requires AllowExport to be true when this is set; the dependency is
            // left to the consumer.
            set { allowToExportToApps = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there should be behavior to force the legal text to be shown every time.
        /// </summary>
        /// <remarks>
        /// If this is set to True, it will force the App to bring up the 'cover page' every time.  If this
        /// value is set to False, the App will only bring up this page the first always (as usual).  This
        /// is needed where we want user's to be forced into seeing this page everytime.
        /// If this setting is False, then in that use-case, users could click Cancel the first time and not
        /// see that page every again (until app was killed).
        /// </remarks>
        public bool ForceShowLegalEveryTime
        {
            get { return forceShowLegalEveryTime; }
            set { forceShowLegalEveryTime = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a pin (PIN) is required to open the file.
        /// </summary>
        public bool MustAskForPin
        {
            get { return mustAskForPin; }
            set { mustAskForPin = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether each individual confidential portion
        /// of text must be decrypted every time it's viewed. If false, every user of the same
        /// version of PDF controls the same password to decrypt confidential text chunks.
        /// </summary>
        /// <value>
        /// True forces each chunk of confidential text to be decrypted every time it's read;
        /// otherwise false. It is recommended for this value to be set to true.
        /// </value>
        public bool ForceDecryptionEveryRead
        {
            get { return forceDecryptionEveryRead; }
            set { forceDecryptionEveryRead = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a DRM PIN must be required every time the file
        /// is opened if required (MustAskForPin is true).
        /// </summary>
        public bool ForcePinEveryOpen
        {
            get { return forcePinEveryOpen; }
            set { forcePinEveryOpen = value; }
        }

        /// <summary>
        /// Gets or sets a string representing a PIN required for opening the file.
        /// </summary>
        /// <value>
        /// The string value.
        /// </value>
        public string Pin
        {
            get { return pin; }
            // No format or length check is made on the PIN here.
            set { pin = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there should be behavior to force the file
        /// to expire at DateExpiration.
        /// </summary>
        /// <remarks>
        /// If true, the file will be inaccessible or accessible but annotated with a label saying
        /// the file has expired - this depends on the value of AllowedToViewAfterExpiration.
        /// If false, a file with a past expiration date will be treated as a file with no expiration
        /// date and the value of AllowedToViewAfterExpiration will be ignored.
        /// </remarks>
        public bool ForceExpirationPolicy
        {
            get { return forceExpirationPolicy; }
            set { forceExpirationPolicy = value; }
        }

        /// <summary>
        /// Gets or sets a value representing the number of days before file's expiration the
        /// end-user should be warned about the file's expiration, if any.
        /// </summary>
        /// <value>
        /// If this value is null or is <c>0</c>, no expiration warning will display.
        /// </value>
        public int? WarnBeforeExpirationDays
        {
            get { return warnBeforeExpirationDays; }
            set { warnBeforeExpirationDays = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether files that are past expiration be allowed to be viewed.
        /// </summary>
        public bool AllowedToViewAfterExpiration
        {
            get { return allowedToViewAfterExpiration; }
            set { allowedToViewAfterExpiration = value; }
        }

        /// <summary>
        /// Gets or sets a message that should be displayed if the file is about to expire.
        /// </summary>
        /// <remarks>
        /// If this is null, will apply the localized default message to warn the user
        /// about expiration.
        /// </remarks>
        public string WarnExpirationMessage
        {
            // Null selects the default message. After reading, DrmFileManager converts the line
            // breaks in this text to CRLF.
            get { return warnExpirationMessage; }
            set { warnExpirationMessage = value; }
        }

        /// <summary>
        /// Gets or sets a message that should be displayed if the file is expired and
        /// AllowedToViewAfterExpiration is True.
        /// </summary>
        /// <remarks>
        /// If this is null, will apply the localized default message to warn the user
        /// about file being expired.
        /// </remarks>
        public string AllowedToViewMessage
        {
            // Null selects the default message; line breaks are converted to CRLF after reading,
            // as with WarnExpirationMessage.
            get { return allowedToViewMessage; }
            set { allowedToViewMessage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Publication Access Control in the Android app
        /// will be enforced.
        /// </summary>
        /// <value><c>true</c> if forced; otherwise, <c>false</c>.</value>
        public bool ForcePubAccessLimitation { get; set; }

        /// <summary>
        /// Gets or sets the publication access days before torn down.
        /// </summary>
        /// <value>
        /// Number of days before the Access Denied screen appears to that last synchronized but
        /// are currently unable to take into account that the Publication Date Synchronization is enabled.
        /// </value>
        public int? PubAccessWarningDaysBeforeAccessDenied { get; set; }

        /// <summary>
        /// Gets or sets the message before access denied.
        /// </summary>
        /// <remarks>
        /// If this is null, will apply the localized default message to warn the user
        /// before access to the file is denied due to lack if recent synchronization.
        /// </remarks>
        /// <value>
        /// A warning sign can be brought up on the client device
        /// </value>
        public string PubAccessWarningMessageBeforeAccessDenied { get; set; }

        /// <summary>
        /// Gets or sets the number of days before it's assumed the data file is out of reference.
        /// The access will be denied.
        /// </summary>
        /// <example>
        /// If this value is set to 30 (a month), and someone documents/data is over 30 days old,
        /// then a view will come up that says something like 'access denied'.
        /// </example>
        public int? PubAccessDeniedIfNoSyncDays { get; set; }

        /// <summary>
        /// Gets or sets the message when the document has not been synced in a long date resulting in access denied.
        /// </summary>
        /// <remarks>
        /// If this is null, will apply the localized default message to warn the user
        /// that access to the file has been denied due to lack if recent synchronization.
        /// <br />
        /// The message is shown if the Publication Date Synchronization is enabled and the files
        /// been last synchronized over the Conditions.PubAccessDeniedIfNoSyncDays
        /// such as a document has not been updated in 30 days.
        /// </remarks>
        /// <value>
        /// Version of:
        /// NoticeLastSyncMessage = The publication, for the last AC, is currently out of synchronization.
        /// </value>
        public string PubAccessDeniedIfNoSyncMessage { get; set; }

        #region Private Fields

        private bool mustAskForPin;
        private bool forceDecryptionEveryRead;
        private bool forcePinEveryOpen;
        private string pin;
        private bool forceExpirationPolicy;
        /// <summary>
        /// Null and 0 both mean no expiration warning, so code reading this must treat them alike.
        /// </summary>
        private int? warnBeforeExpirationDays;
        private bool allowedToViewAfterExpiration;
        private string warnExpirationMessage;
        private string allowedToViewMessage;
        private bool forceShowLegalEveryTime;
        private bool allowToExportToApps = false;
        private bool allowPrint = false;
        private bool allowPrintAll = false;
        private bool allowExport = false;
        private bool allowEmail = false;
        private bool allowEmailAll = false;

        #endregion

        #region Internal Methods

        /// <summary>
        /// Copies only the expiry, PIN-policy, legal-page, decryption and export-to-apps settings.
        /// The Allow* flags other than AllowToExportToApps, the PIN itself and the publication
        /// access settings are not copied and keep their new-instance defaults.
        /// </summary>
        internal void ApplyTemplate(DrmPermissions templatePermissions)
        {
            AllowedToViewAfterExpiration = templatePermissions.AllowedToViewAfterExpiration;
            AllowedToViewMessage = templatePermissions.AllowedToViewMessage;
            AllowToExportToApps = templatePermissions.AllowToExportToApps;
            ForceDecryptionEveryRead = templatePermissions.ForceDecryptionEveryRead;
            ForceExpirationPolicy = templatePermissions.ForceExpirationPolicy;
            ForcePinEveryOpen = templatePermissions.ForcePinEveryOpen;
            ForceShowLegalEveryTime = templatePermissions.ForceShowLegalEveryTime;
            MustAskForPin = templatePermissions.MustAskForPin;
            WarnBeforeExpirationDays = templatePermissions.WarnBeforeExpirationDays;
            WarnExpirationMessage = templatePermissions.WarnExpirationMessage;
        }
        #endregion
    }
}
