/*
 * Declares user32 entry points and constants for moving, showing and focusing windows and reading
 * screen metrics, plus a helper that restores a window and then brings it to the foreground.
 */
using System;
using System.Runtime.InteropServices;

namespace MIVENOR.Windows
{
    public static class WindowsAPI
    {
        /// <summary>
        /// Indexes for GetSystemMetrics: width and height of the virtual screen that spans all
        /// monitors.
        /// </summary>
        public const Int32 SM_CXVIRTUALSCREEN = 78;
        public const Int32 SM_CYVIRTUALSCREEN = 79;
        public const Int32 SW_RESTORE = 9;
        public const UInt32 SWP_FRAMECHANGED = 0x0020;
        public const UInt32 SWP_NOZORDER = 0x0004;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, UInt32 uFlags);

        /// <summary>
        /// Second binding to the same SetWindowPos export, taking the insert-after handle and flags
        /// as int.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

        [DllImport("user32")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern Int32 SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern Int32 GetSystemMetrics(Int32 nIndex);

        /// <summary>
        /// Restores a minimized or maximized window to its normal size first, then returns the
        /// SetForegroundWindow result, nonzero on success.
        /// </summary>
        public static Int32 SetFocusOnWindow(IntPtr hWnd)
        {
            // see https://stackoverflow.com/questions/25507923/setforegroundwindow-fails-to-bring-to-top-my-wpf-app-window/28995065#28995065
            ShowWindow(hWnd, SW_RESTORE);
            return SetForegroundWindow(hWnd);
        }
    }
}
