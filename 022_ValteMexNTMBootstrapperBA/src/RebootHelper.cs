/*
 * Requests a reboot through ExitWindowsEx with a minor installation reason; on failure it passes
 * the Win32 error text to the log callback and returns false.
 */
using System;
using System.Runtime.InteropServices;

namespace ValteMex.NTM.BootstrapperBA
{
    internal static class RebootHelper
    {
        public static bool Reboot(Action<string> log)
        {
            if (NativeMethods.ExitWindowsEx(ExitWindows.Reboot, ShutdownReason.MinorInstallation) == false)
            {
                log(string.Format("Cannot reboot. {0}", new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error())));
                return false;
            }
            return true;
        }
    }
}
