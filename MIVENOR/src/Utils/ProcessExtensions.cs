/*
 * Pauses or resumes every thread of another process by opening each thread with suspend/resume
 * access through the Win32 API. Suspend and Resume each change a thread's suspend count by one, so
 * a thread stays paused until Resume has been called as many times as Suspend.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MIVENOR.Utils
{
    public static class ProcessExtensions
    {
        [DllImport("kernel32.dll")]
        static extern IntPtr OpenThread(ThreadAccess dwDesiredAccess, bool bInheritHandle,
            uint dwThreadId);

        [DllImport("kernel32.dll")]
        static extern uint SuspendThread(IntPtr hThread);

        [DllImport("kernel32.dll")]
        static extern int ResumeThread(IntPtr hThread);

        [DllImport("kernel32.dll")]
        static extern bool CloseHandle(IntPtr hObject);

        //! Suspende os threads de um processo
        public static void Suspend(Process process)
        {
            if (process == null) return;
            // Only the threads listed by process.Threads when the loop runs are touched, and a
            // null process does nothing.
            foreach (ProcessThread pThread in process.Threads)
            {
                IntPtr pOpenThread = OpenThread(ThreadAccess.SUSPEND_RESUME, false, (uint)pThread.Id);
                // A thread that has exited or cannot be opened is skipped; the later ones are still
                // suspended.
                if (pOpenThread == IntPtr.Zero) { continue; };
                SuspendThread(pOpenThread);
                // The handle is closed at once, so no handle is held between Suspend and Resume.
                CloseHandle(pOpenThread);
            }
        }

        //! Libera a execução dos threads de um processo
        public static void Resume(Process process)
        {
            if (process == null) return;
            foreach (ProcessThread pThread in process.Threads)
            {
                IntPtr pOpenThread = OpenThread(ThreadAccess.SUSPEND_RESUME, false, (uint)pThread.Id);
                if (pOpenThread == IntPtr.Zero) { continue; }
                ResumeThread(pOpenThread);
                CloseHandle(pOpenThread);
            }
        }
    }
}
