using System;
using System.Xml.Serialization;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Base class for DRM elements.
    /// </summary>
    [Serializable]
    public abstract class DrmObject
    {
        /// <summary>
        /// Gets or sets the mission plan associated with the data.
        /// </summary>
        /// <value>
        /// The mission plan associated with the data.
        /// </value>
        public string MissionPlan
        {
            get { return missionPlan; }
            set { missionPlan = value; }
        }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Gets or sets the copyright string.
        /// </summary>
        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>
        /// Gets or sets the date expiration.
        /// </summary>
        public DateTime? DateExpiration
        {
            // Nullable so a missing expiration date stays distinct from any real date.
            get { return dateExpiration; }
            set { dateExpiration = value; }
        }

        /// <summary>
        /// Gets or sets the date modification.
        /// </summary>
        public DateTime DateModification
        {
            // Not nullable. SaveDrmFile overwrites it with the save time on every save.
            get { return dateModification; }
            set { dateModification = value; }
        }

        /// <summary>
        /// Gets or sets the revision.
        /// </summary>
        public string Revision
        {
            get { return revision; }
            set { revision = value; }
        }

        /// <summary>
        /// Gets or sets the operation or training.
        /// </summary>
        public string OperationOrTraining
        {
            get { return operationOrTraining; }
            set { operationOrTraining = value; }
        }

        /// <summary>
        /// Gets or sets the legal text.
        /// </summary>
        public string LegalText
        {
            get { return legalText; }
            set { legalText = value; }
        }

        /// <summary>
        /// Gets or sets the part number.
        /// </summary>
        public string PartNumber
        {
            get { return partNumber; }
            set { partNumber = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Gets or sets the support telephone number.
        /// </summary>
        public string SupportTelephone
        {
            get { return supportTelephone; }
            set { supportTelephone = value; }
        }

        /// <summary>
        /// Gets or sets the support contact.
        /// </summary>
        public string SupportContact
        {
            get { return supportContact; }
            set { supportContact = value; }
        }

        #region Private Fields

        private string owner;
        private string copyright;
        private string author;
        private DateTime? dateExpiration;
        private DateTime dateModification;
        private string revision;
        private string operationOrTraining;
        private string legalText;
        private string partNumber;
        private string description;
        private string supportContact;
        private string supportTelephone;
        private string missionPlan;

        #endregion

        #region Internal Methods

        /// <summary>
        /// Copies all thirteen shared fields, nulls included, so the template replaces values
        /// rather than filling gaps. DateModification is copied too, but it is reset when the DRM
        /// is saved. templateDrm must not be null.
        /// </summary>
        internal void ApplyTemplate(DrmObject templateDrm)
        {
            Author = templateDrm.Author;
            Copyright = templateDrm.Copyright;
            DateExpiration = templateDrm.DateExpiration;
            DateModification = templateDrm.DateModification;
            Description = templateDrm.Description;
            LegalText = templateDrm.LegalText;
            MissionPlan = templateDrm.MissionPlan;
            OperationOrTraining = templateDrm.OperationOrTraining;
            Owner = templateDrm.Owner;
            PartNumber = templateDrm.PartNumber;
            Revision = templateDrm.Revision;
            SupportContact = templateDrm.SupportContact;
            SupportTelephone = templateDrm.SupportTelephone;
        }

        #endregion
    }
}
