/*
 * Changes a list view's extended style bits through the Win32 SendMessage call. Each public method
 * reads the current bits with a get message, ORs flags in or masks them out, and writes the result
 * back with a set message, so bits it does not touch are kept. Reading control.Handle creates the
 * native window if it does not exist yet.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace NavCreator
{
    /// <summary>
    /// A ListView extended styles manager
    /// </summary>
    public class ListViewHelper
    {
        /// <summary>
        /// With no access modifier this constructor is private, so the class is used only through
        /// its static methods.
        /// </summary>
        ListViewHelper()
        {
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        /// <summary>
        /// Set the extended style of given control
        /// </summary>
        /// <param name="control">Control to be set</param>
        /// <param name="exStyle">The extended style to set</param>
        public static void SetExtendedStyle(Control control, ListViewExtendedStyles exStyle)
        {
            ListViewExtendedStyles styles;
            styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            // OR keeps the bits already set, so asking for a style that is already on changes
            // nothing.
            styles |= exStyle;
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }
        public static void EnableDoubleBuffer(Control control)
        {
            int exStyle = SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            // Both the double-buffer and auto-arrange flags are added in one read-modify-write.
            ListViewExtendedStyles styles = (ListViewExtendedStyles)(exStyle | (int)ListViewExtendedStyles.LVS_EX_DOUBLEBUFFER | (int)ListViewExtendedStyles.LVS_EX_AUTOAUTOARRANGE);
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);

        }

        public static void DisableDoubleBuffer(Control control)
        {
            int exStyle = SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            // AND with the inverted masks clears just these two flags and leaves every other bit
            // as it was read.
            ListViewExtendedStyles styles = (ListViewExtendedStyles)(exStyle & ~(int)ListViewExtendedStyles.LVS_EX_DOUBLEBUFFER & ~(int)ListViewExtendedStyles.LVS_EX_AUTOAUTOARRANGE);
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }
    }
}
