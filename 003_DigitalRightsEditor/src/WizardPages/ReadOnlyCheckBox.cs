using System;
using System.Windows.Forms;

namespace DigitalRightsEditor.WizardPages
{
    /// <summary>
    /// Checkbox holding a value but you cannot make it checked/unchecked.
    ///
    /// Trick: override click not to go to checked.
    /// </summary>
    public class ReadOnlyCheckBox : CheckBox
    {

        /// <summary>
        /// On click just absorb the click. Don't actually toggle the checkbox.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnClick(EventArgs e)
        {
        }
    }
}
