/*
 * Runs an action on a control's UI thread, doing nothing once the control is disposed or
 * disposing.
 */
using System;
using System.Windows.Forms;

namespace NavCreator.Helpers
{
    static class ControlHelper
    {
        private delegate void UniversalVoidDelegate();

        public static void ControlInvoke(Control control, Action function)
        {
            if (control.IsDisposed || control.Disposing)
                return;

            if (control.InvokeRequired)
            {
                // Invoke blocks the calling thread until the re-entered call finishes on the UI
                // thread, and that call checks for disposal again.
                control.Invoke(new UniversalVoidDelegate(() => ControlInvoke(control, function)));
                return;
            }

            function();
        }
    }
}
