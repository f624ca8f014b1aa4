using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ValteMex.NTM.BootstrapperBA
{
    /// <summary>
    /// Enables privileges on this process's token.
    /// </summary>
    internal static class Privileges
    {
        /// <summary>
        /// Throws when the token does not hold the privilege, so it could not be enabled.
        /// </summary>
        public static void EnablePrivilege(SecurityEntity securityEntity)
        {
            string privilegeName = GetPrivilegeName(securityEntity);
            IntPtr token;
            if (!NativeMethods.OpenProcessToken(NativeMethods.GetCurrentProcess(),
                NativeMethods.TOKEN_ADJUST_PRIVILEGES | NativeMethods.TOKEN_QUERY, out token))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                NativeMethods.LUID luid;
                if (!NativeMethods.LookupPrivilegeValue(null, privilegeName, out luid))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                var privileges = new NativeMethods.TOKEN_PRIVILEGES
                {
                    PrivilegeCount = 1,
                    Luid = luid,
                    Attributes = NativeMethods.SE_PRIVILEGE_ENABLED
                };
                // AdjustTokenPrivileges succeeds even for a privilege the token lacks; the last error tells.
                if (!NativeMethods.AdjustTokenPrivileges(token, false, ref privileges, 0, IntPtr.Zero, IntPtr.Zero)
                    || Marshal.GetLastWin32Error() == NativeMethods.ERROR_NOT_ALL_ASSIGNED)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                NativeMethods.CloseHandle(token);
            }
        }

        private static string GetPrivilegeName(SecurityEntity securityEntity)
        {
            switch (securityEntity)
            {
                case SecurityEntity.SeShutdownName:
                    return "SeShutdownPrivilege";
                default:
                    throw new ArgumentOutOfRangeException("securityEntity");
            }
        }
    }
}
