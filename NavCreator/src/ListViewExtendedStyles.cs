using System;

namespace NavCreator
{
    /// <summary>
    /// Win32 list-view extended styles (LVS_EX_*) used by ListViewHelper.
    /// </summary>
    [Flags]
    public enum ListViewExtendedStyles : int
    {
        LVS_EX_DOUBLEBUFFER = 0x00010000,
        LVS_EX_AUTOAUTOARRANGE = 0x01000000,
    }
}
