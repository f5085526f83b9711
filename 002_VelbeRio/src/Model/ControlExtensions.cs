/*
 * Runs an action on a WinForms control's UI thread, marshalling only when the caller is on another
 * thread.
 */
using System;
using System.Windows.Forms;

namespace VelbeRio.Model
{
    
    public static class ControlExtensions
    {
        public static void Invoke(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                // The cast binds to Control.Invoke(Delegate), which blocks until the UI thread has
                // run the action.
                control.Invoke((Delegate)action);
                return;
            }
            action();
        }
    }
}
