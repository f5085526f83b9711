using System.Windows.Forms;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Base class for wizard pages that simplifies book-keeping.
    /// </summary>
    /// <typeparam name="TWizardContext">
    /// Type of the wizard shared context object.
    /// </typeparam>
    public abstract class WizardPageBase<TWizardContext> : UserControl, IWizardPage<TWizardContext>
    {
        #region IWizardPage methods

        /// <summary>
        /// Called by the host just before the page is displayed to the user.
        /// Subclasses implement this to do their initialization.
        /// </summary>
        /// <param name="context">
        /// Reference to the wizard object. Contains anything that is shared across
        /// all wizard pages.
        /// </param>
        public abstract void Show(TWizardContext context);

        /// <summary>
        /// Test whether to enable the Next button. Also the host calls this
        /// immediately before the page is to be transitioned away.
        /// </summary>
        /// <param name="context">
        /// Reference to the wizard object. Contains anything that is shared across
        /// all wizard pages.
        /// </param>
        /// <returns>
        /// Return true to enable the Next button or allow transition to the next page,
        /// false to disable the Next button or prevent transition to the next page.
        /// </returns>
        public abstract bool IsGoNext(TWizardContext context);

        /// <summary>
        /// Test whether to enable the Previous button. Also the host calls this
        /// immediately before the page is to be transitioned away.
        /// </summary>
        /// <param name="context">
        /// Reference to the wizard object. Contains anything that is shared across
        /// all wizard pages.
        /// </param>
        /// <returns>
        /// Return true to enable the Previous button or allow transition to the previous page,
        /// false to disable the Previous button or prevent transition to the previous page.
        /// </returns>
        public abstract bool IsGoPrev(TWizardContext context);

        /// <summary>
        /// Gets the title to show the user when this page is on screen.
        /// </summary>
        public abstract string StepTitle { get; }

        /// <summary>
        /// Gets the description to show the user when this page is on screen.
        /// </summary>
        public abstract string StepDescription { get; }

        /// <summary>
        /// Gets the Control object holding the UI for this page. WinForms hosts use this
        /// object to place the page onscreen. The default implementation returns this.
        /// </summary>
        /// <param name="context">
        /// Reference to the wizard object. Contains anything that is shared across
        /// all wizard pages.
        /// </param>
        /// <returns>
        /// Control display to user.
        /// </returns>
        public virtual Control GetControl(TWizardContext context)
        {
            // The page is itself a UserControl, so by default it hosts its own UI. A subclass
            // overrides this only when it wants a different control placed on screen, and the
            // navigation methods still run on this object.
            return this;
        }
        #endregion
    }
}
