using System;
using System.Windows.Forms;

namespace NavCreator
{
    /// <summary>
    /// Raises ControlScrolled when the control gets a scroll or mouse wheel message. It listens on
    /// the control's window handle, following it when the handle is created or recreated.
    /// </summary>
    public class ControlScrollListener : NativeWindow
    {
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;

        public event EventHandler ControlScrolled;

        public ControlScrollListener(Control control)
        {
            if (control.IsHandleCreated)
                AssignHandle(control.Handle);
            control.HandleCreated += (sender, e) => AssignHandle(((Control)sender).Handle);
            control.HandleDestroyed += (sender, e) => ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL || m.Msg == WM_MOUSEWHEEL)
                ControlScrolled?.Invoke(this, EventArgs.Empty);
        }
    }
}
