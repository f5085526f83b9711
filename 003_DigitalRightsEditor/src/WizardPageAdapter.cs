using System.Windows.Forms;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Base class for wizard pages that lets you hot-swap the page implementation
    /// with whatever GetAdaptedPage() returns.
    /// </summary>
    /// <typeparam name="TWizardContext">
    /// Type of the wizard shared context object.
    /// </typeparam>
    public abstract class WizardPageAdapter<TWizardContext> : IWizardPage<TWizardContext>
    {
        /// <summary>
        /// Get the real page object to use.
        /// </summary>
        /// <param name="context">
        /// The wizard shared context object.
        /// </param>
        /// <returns>The real page to use.</returns>
        protected abstract IWizardPage<TWizardContext> GetAdaptedPage(TWizardContext context);

        #region IWizardPage methods

        /// <summary>
        /// Called by the host just before the page is displayed to the user.
        /// Forwards the call to the adapted page.
        /// </summary>
        /// <param name="context">
        /// Reference to the wizard object. Contains anything that is shared across
        /// all wizard pages.
        /// </param>
        public void Show(TWizardContext context)
        {
            // GetAdaptedPage is called again on every forwarded member, so the real page can
            // change between calls as the shared context changes. Nothing is cached here; an
            // implementation that builds a new page on each call would hand Show, IsGoNext and
            // GetControl different objects.
            GetAdaptedPage(context).Show(context);
        }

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
        public bool IsGoNext(TWizardContext context)
        {
            // The host also calls this just before leaving the page, so the answer comes from
            // whichever page GetAdaptedPage returns at that moment, not necessarily the one that
            // was shown.
            return GetAdaptedPage(context).IsGoNext(context);
        }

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
        public bool IsGoPrev(TWizardContext context)
        {
            // Same rule as IsGoNext: the adapted page chosen now decides whether the move back is
            // allowed.
            return GetAdaptedPage(context).IsGoPrev(context);
        }

        /// <summary>
        /// Gets the title to show the user when this page is on screen.
        /// </summary>
        public virtual string StepTitle => null;

        /// <summary>
        /// Gets the description to show the user when this page is on screen.
        /// </summary>
        public virtual string StepDescription => null;

        /// <summary>
        /// Gets the Control object holding the UI for this page. WinForms hosts use this
        /// object to place the page onscreen.
        /// </summary>
        /// <param name="context">
        /// Reference to the wizard object. Contains anything that is shared across
        /// all wizard pages.
        /// </param>
        /// <returns>
        /// Control display to user.
        /// </returns>
        public Control GetControl(TWizardContext context)
        {
            // The host places whatever control the current adapted page returns, so a different
            // adapted page also means a different control on screen. GetAdaptedPage must not
            // return null, or every forwarded call here throws.
            return GetAdaptedPage(context).GetControl(context);
        }
        #endregion
    }
}
