using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ValteMex.NTM.BootstrapperBA
{
    /// <summary>
    /// Reads the elevation of this process's token.
    /// </summary>
    internal static class TokenElevationHelper
    {
        /// <summary>
        /// One of the TokenElevationType values.
        /// </summary>
        public static int GetProcessElevationType()
        {
            return GetTokenInformation(NativeMethods.TokenElevationType);
        }

        /// <summary>
        /// Nonzero when the token is elevated.
        /// </summary>
        public static int GetProcessElevation()
        {
            return GetTokenInformation(NativeMethods.TokenElevation);
        }

        private static int GetTokenInformation(int informationClass)
        {
            IntPtr token;
            if (!NativeMethods.OpenProcessToken(NativeMethods.GetCurrentProcess(), NativeMethods.TOKEN_QUERY, out token))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                int value;
                int length;
                if (!NativeMethods.GetTokenInformation(token, informationClass, out value, sizeof(int), out length))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                return value;
            }
            finally
            {
                NativeMethods.CloseHandle(token);
            }
        }
    }
}
