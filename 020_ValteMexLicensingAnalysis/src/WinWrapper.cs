/*
 * Wraps Win32 calls made through WinNative for the diagnostics. GetRegistryHklmLastWriteTimeUtc
 * turns a managed RegistryKey back into a path, reopens it under HKEY_LOCAL_MACHINE and reads its
 * last write time from RegQueryInfoKey, returning null when either call fails. IsUacElevated and
 * GetUacElevationType share one pattern: open the current process token for query, allocate an
 * unmanaged buffer of the expected size, call GetTokenInformation, and require that exactly that
 * many bytes were returned. They then read the result, free the buffer and close the handles in
 * finally blocks, and throw ApplicationException on any failed step.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace ValteMex.Licensing.Analysis
{
    /// <summary>
    /// Helper class for Windows API calls
    /// </summary>
    public static class WinWrapper
    {
        private static string GetKeyName(RegistryKey regKey)
        {
            // Last Write Time needs P/Invoke call, because key name is sometimes in format COMPUTERNAME\HKEY_LOCAL_MACHINE and we need it in HKEY_LOCAL_MACHINE, which is necessary for reading (open subkey)
            string regKeyString = regKey.ToString();
            // Keeps the text after the first backslash, so
            // HKEY_LOCAL_MACHINE\SOFTWARE\ValteMex\License becomes SOFTWARE\ValteMex\License. With
            // no backslash, IndexOf gives -1 and the whole string is returned.
            string regKeyName = regKeyString.Substring(regKeyString.IndexOf('\\') + 1);
            return regKeyName;
        }

        public static DateTime? GetRegistryHklmLastWriteTimeUtc(RegistryKey key)
        {
            DateTime? result = null;
            string subKeyName = GetKeyName(key);
            UIntPtr hKey;
            int ret = 0;
            // The path is opened relative to HKEY_LOCAL_MACHINE whatever hive the managed key came
            // from, so a key from another hive resolves to whatever key has the same path here, if
            // any.
            ret = WinNative.RegOpenKeyEx(WinNative.HKEY_LOCAL_MACHINE, subKeyName, 0, 1, out hKey);
            if (ret == 0)
            {
                UInt32 subKeyCount, valueCount, maxSubKeyLen, maxClassLen, maxValueNameLen, maxValueLen, securityDescriptor;
                System.Runtime.InteropServices.ComTypes.FILETIME modified;
                UInt32 keyLenPlaceholder = 255;
                StringBuilder classNamePlaceholder;

                ret = WinNative.RegQueryInfoKey(hKey, out classNamePlaceholder, ref keyLenPlaceholder, IntPtr.Zero, out subKeyCount, out maxSubKeyLen, out maxClassLen, out valueCount, out maxValueNameLen, out maxValueLen, out securityDescriptor, out modified);

                if (ret == 0)
                {
                    // The low half is cast to uint so it is not sign-extended: high 1 and low
                    // 0xFFFFFFFF give 0x1FFFFFFFF, not 0xFFFFFFFF.
                    long ft = ((long)modified.dwHighDateTime << 32) + (uint)modified.dwLowDateTime;
                    // The combined 64-bit FILETIME is converted as UTC, and callers convert it to
                    // local time themselves.
                    result = DateTime.FromFileTimeUtc(ft);
                }

                // The native handle is closed only when RegOpenKeyEx succeeded, since otherwise
                // there is no handle to close.
                WinNative.RegCloseKey(hKey);
            }

            return result;
        }

        public static bool IsUacElevated()
        {
            bool result = false;
            IntPtr hToken = IntPtr.Zero;
            IntPtr process = WinNative.GetCurrentProcess();
            if (process == IntPtr.Zero)
            {
                throw new ApplicationException("Error getting current process handle");
            }

            result = WinNative.OpenProcessToken(process, WinNative.TOKEN_QUERY, out hToken);
            if (!result)
            {
                throw new ApplicationException("Error opening process token");
            }
            try
            {
                WinNative.TOKEN_ELEVATION te;
                te.TokenIsElevated = 0;
                UInt32 te32len = 0;
                // The buffer is sized to the TOKEN_ELEVATION structure, and the check below
                // demands that GetTokenInformation fills exactly that many bytes.
                UInt32 te32size = (UInt32)Marshal.SizeOf(te);
                IntPtr te32 = Marshal.AllocHGlobal((int)te32size);

                try
                {
                    Marshal.StructureToPtr(te, te32, true);
                    result = WinNative.GetTokenInformation(hToken, WinNative.TOKEN_INFORMATION_CLASS.TokenElevation, te32, te32size, out te32len);
                    if (!result || te32size != te32len)
                    {
                        throw new ApplicationException("Error getting token information");
                    }
                    te = (WinNative.TOKEN_ELEVATION)Marshal.PtrToStructure(te32, typeof(WinNative.TOKEN_ELEVATION));
                }
                finally
                {
                    Marshal.FreeHGlobal(te32);
                }


                // Any nonzero TokenIsElevated counts as elevated.
                return (te.TokenIsElevated != 0);
            }
            finally
            {
                WinNative.CloseHandle(hToken);
                WinNative.CloseHandle(process);
            }
        }

        public static WinNative.TOKEN_ELEVATION_TYPE GetUacElevationType()
        {
            bool result = false;
            IntPtr hToken = IntPtr.Zero;
            IntPtr process = WinNative.GetCurrentProcess();
            if (process == IntPtr.Zero)
            {
                throw new ApplicationException("Error getting current process handle");
            }

            result = WinNative.OpenProcessToken(process, WinNative.TOKEN_QUERY, out hToken);
            if (!result)
            {
                throw new ApplicationException("Unable to open process token");
            }

            try
            {
                WinNative.TOKEN_ELEVATION_TYPE te = WinNative.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;
                UInt32 te32len = 0;
                // The enum is measured as a boxed int, which gives a four-byte buffer that is read
                // back with ReadInt32.
                UInt32 te32size = (UInt32)Marshal.SizeOf((object)(int)te);
                IntPtr te32 = Marshal.AllocHGlobal((int)te32size);
                try
                {
                    result = WinNative.GetTokenInformation(hToken, WinNative.TOKEN_INFORMATION_CLASS.TokenElevationType, te32, te32size, out te32len);
                    if (!result || te32size != te32len)
                    {
                        throw new ApplicationException("Error getting token information");
                    }

                    te = (WinNative.TOKEN_ELEVATION_TYPE)Marshal.ReadInt32(te32);
                }
                finally
                {
                    Marshal.FreeHGlobal(te32);
                }

                return te;
            }
            finally
            {
                WinNative.CloseHandle(hToken);
                WinNative.CloseHandle(process);
            }
        }
    }
}
