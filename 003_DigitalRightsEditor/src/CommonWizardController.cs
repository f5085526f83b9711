/*
 * Drives a linear multi-page wizard over one shared context object. It keeps the index of the
 * visible page, asks that page whether it may be left, and tells the IWizard view which page to
 * hide or show and which buttons to offer. Next, Prev and the jump by page instance all end in the
 * private index-based GoToPage. RestartWizard swaps in a fresh context from the subclass's
 * CreateWizardContext.
 */
using System;
using System.Collections.Generic;

namespace DigitalRightsEditor
{
    public abstract class CommonWizardController<TWizardContext>
    {
        private IWizard<TWizardContext> wizard;
        private IList<IWizardPage<TWizardContext>> wizardPages;
        /// <summary>
        /// -1 means no page has been shown yet; StartWizard must run before Next, Prev or a jump,
        /// because those read the active page.
        /// </summary>
        private int activePageIndex = -1;

        private TWizardContext wizardContext;

        public CommonWizardController(IWizard<TWizardContext> wizard, IList<IWizardPage<TWizardContext>> wizardPages)
        {
            this.wizard = wizard;
            this.wizardPages = wizardPages;

            // Called from the base constructor, so an override runs before the subclass's own
            // constructor body and must not rely on fields set there.
            wizardContext = CreateWizardContext();
        }

        public TWizardContext WizardContext
        {
            get { return wizardContext; }
        }

        public void StartWizard()
        {
            GoToPage(0);
        }

        public void RestartWizard()
        {
            // Discards the old context without asking the current page, then shows page 0 again.
            wizardContext = CreateWizardContext();
            GoToPage(0);
        }

        public void Next()
        {
            if (IsLastPage)
            {
                return;
            }

            // The current page can veto moving on; a false result leaves the index, the view and
            // the buttons as they were.
            if (!ActivePage.IsGoNext(wizardContext))
            {
                return;
            }

            GoToPage(activePageIndex + 1);
        }

        public void Prev()
        {
            if (IsFirstPage)
            {
                return;
            }

            if (!ActivePage.IsGoPrev(wizardContext))
            {
                return;
            }

            GoToPage(activePageIndex - 1);
        }

        internal bool GoToPage(IWizardPage<TWizardContext> page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            var result = false;

            // A page not in the list gives -1, and the method returns false. Only the current page
            // is consulted, so a forward jump from 0 to 2 skips page 1's IsGoNext check. Jumping
            // to the current page returns true without showing it again.
            int newPageIndex = GetPageIndex(page);

            if (newPageIndex >= 0)
            {
                if (newPageIndex > activePageIndex)
                {
                    if (ActivePage.IsGoNext(wizardContext))
                    {
                        GoToPage(newPageIndex);
                        result = true;
                    }
                }
                else if (newPageIndex < activePageIndex)
                {
                    if (ActivePage.IsGoPrev(wizardContext))
                    {
                        GoToPage(newPageIndex);
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        internal IList<IWizardPage<TWizardContext>> WizardPages
        {
            get
            {
                return this.wizardPages;
            }
        }

        protected abstract TWizardContext CreateWizardContext();

        /// <summary>
        /// With nine pages: index 0 gets Next only; indexes 1 to 6 get Prev and Next; index 7, the
        /// summary, gets Prev and Finish; index 8 gets Restart and Close with no Prev.
        /// </summary>
        protected virtual WizardButtons GetVisibleButtons()
        {
            WizardButtons buttons = WizardButtons.None;

            if (!IsFirstPage && !IsLastPage)
            {
                buttons |= WizardButtons.Prev;
            }

            if (!IsLastPage && !IsSummaryPage)
            {
                buttons |= WizardButtons.Next;
            }
            else if (IsSummaryPage)
            {
                buttons |= WizardButtons.Finish;
            }
            else if (IsLastPage)
            {
                buttons |= WizardButtons.Restart;
                buttons |= WizardButtons.Close;
            }

            return buttons;
        }

        private int GetPageIndex(IWizardPage<TWizardContext> page)
        {
            return wizardPages.IndexOf(page);
        }

        private IWizardPage<TWizardContext> ActivePage
        {
            get { return wizardPages[activePageIndex]; }
        }

        /// <summary>
        /// The old page is hidden before the index changes, and the page's own Show runs last,
        /// after the buttons are set, with the current context. pageIndex must be in range, since
        /// ActivePage indexes the list directly.
        /// </summary>
        private void GoToPage(int pageIndex)
        {
            if (activePageIndex >= 0)
            {
                this.wizard.HidePage(ActivePage);
            }

            this.activePageIndex = pageIndex;

            this.wizard.ShowPage(ActivePage);

            WizardButtons buttons = GetVisibleButtons();

            this.wizard.SetButtons(buttons);

            this.ActivePage.Show(this.wizardContext);
        }

        private bool IsSummaryPage
        {
            // The second-to-last page counts as the summary page, and the last one is the closing
            // page.
            get { return activePageIndex == wizardPages.Count - 2; }
        }

        private bool IsLastPage
        {
            get { return activePageIndex == wizardPages.Count - 1; }
        }

        private bool IsFirstPage
        {
            get { return activePageIndex == 0; }
        }
    }
}
