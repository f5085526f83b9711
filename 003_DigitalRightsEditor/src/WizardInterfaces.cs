/*
 * Declares the contract between a wizard host and its pages, which share one context object; pages
 * supply a control and approve navigation, while the host shows pages and picks which buttons are
 * visible.
 */
using System;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Each value is a distinct bit, so buttons combine with |; for example, Next | Prev gives 0x3.
    /// </summary>
    [Flags]
    public enum WizardButtons 
    {
        None = 0,
        Next = 0x1,
        Prev = 0x2,
        Finish = 0x4,
        Close = 0x8,
        Restart = 0x10
    }

    [Flags]
    public enum DrmWizardMode
    {
        Undefined = 0,
        RestrictFile = 0x01,
        RestrictFolder = 0x02,
        EditDrm = 0x4,
        RestrictPublication = 0x8     
    }

    public interface IWizardPage<TWizardContext> 
    {
        void Show(TWizardContext context);

        bool IsGoNext(TWizardContext context);
        bool IsGoPrev(TWizardContext context);   

        // Getters
        string StepTitle { get;}
        string StepDescription { get; }

        Control GetControl(TWizardContext context);
    }


    public interface IWizard<TWizardContext>
    {
        void ShowPage(IWizardPage<TWizardContext> page);
        void HidePage(IWizardPage<TWizardContext> page);

        void SetButtons(WizardButtons visibleButtons);
    }

}
