using System;

namespace MIVENOR.Utils
{
    //! Win32 thread access rights, as OpenThread takes them
    [Flags]
    public enum ThreadAccess : int
    {
        SUSPEND_RESUME = 0x0002
    }
}
