/*
 * Raw Win32 signatures for opening and querying registry keys and for reading elevation data from
 * the current process token, together with the constants and enum values those calls take. The
 * registry calls return a status code, and the token calls return bool. Because SetLastError is
 * set, the cause of a failure can be read with Marshal.GetLastWin32Error. Keys opened with
 * RegOpenKeyEx are released with RegCloseKey, and the token handle is released with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ValteMex.Licensing.Analysis
{
    /// <summary>
    /// P/Invoke declarations for the registry and process token calls of WinWrapper.
    /// </summary>
    public static class WinNative
    {
        public static readonly UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);

        public const UInt32 TOKEN_QUERY = 0x0008;

        /// <summary>
        /// These values are passed straight to GetTokenInformation as the information class, so
        /// they must match the Windows numbering.
        /// </summary>
        public enum TOKEN_INFORMATION_CLASS
        {
            TokenElevationType = 18,
            TokenElevation = 20
        }

        public enum TOKEN_ELEVATION_TYPE
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull = 2,
            TokenElevationTypeLimited = 3
        }

        /// <summary>
        /// Sequential layout makes the single Int32 match the native structure; a nonzero value
        /// means the token is elevated.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TOKEN_ELEVATION
        {
            public Int32 TokenIsElevated;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegOpenKeyExW", SetLastError = true)]
        public static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int ulOptions, int samDesired, out UIntPtr hkResult);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegQueryInfoKeyW", SetLastError = true)]
        public static extern int RegQueryInfoKey(UIntPtr hkey, out StringBuilder lpClass, ref UInt32 lpcbClass, IntPtr lpReserved,
            out UInt32 lpcbSubKeys, out UInt32 lpcbMaxSubKeyLen, out UInt32 lpcbMaxClassLen, out UInt32 lpcValues,
            out UInt32 lpcbMaxValueNameLen, out UInt32 lpcbMaxValueLen, out UInt32 lpcbSecurityDescriptor,
            out System.Runtime.InteropServices.ComTypes.FILETIME lpftLastWriteTime);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// Returns a pseudo-handle for the current process, which does not need to be closed.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr processHandle, UInt32 desiredAccess, out IntPtr tokenHandle);

        /// <summary>
        /// The caller allocates tokenInformation. For TokenElevation that is
        /// Marshal.SizeOf(typeof(TOKEN_ELEVATION)), 4 bytes, and returnLength receives the size
        /// written.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool GetTokenInformation(IntPtr tokenHandle, TOKEN_INFORMATION_CLASS tokenInformationClass,
            IntPtr tokenInformation, UInt32 tokenInformationLength, out UInt32 returnLength);
    }
}
