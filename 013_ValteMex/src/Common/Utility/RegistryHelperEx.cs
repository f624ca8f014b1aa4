using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using ManagedRegistryValueKind = Microsoft.Win32.RegistryValueKind;
using SecurityPermissionAttribute = System.Security.Permissions.SecurityPermissionAttribute;
using SecurityAction = System.Security.Permissions.SecurityAction;
using System.Security;

namespace ValteMex.Common.Utility
{
    /// <summary>
    /// This class provides access to HKLM and HKCU, also allows access to the redirected nodes for 32-bit processes on 64-bit platform.
    /// </summary>
    public static class RegistryHelperEx
    {
        /// <summary>
        /// Owns a native registry key handle and closes it with RegCloseKey when the SafeHandle is
        /// released or finalized. Zero and -1 count as invalid handles.
        /// </summary>
        internal sealed class SafeRegistryHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            [DllImport("advapi32.dll"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity]
            private static extern int RegCloseKey(IntPtr hKey);
    
            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            internal SafeRegistryHandle() : base(true) { }

            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            internal SafeRegistryHandle(IntPtr preexistingHandle, bool ownsHandle)
                : base(ownsHandle)
            {
                // The handle is taken as given. Whether it is closed later depends only on
                // ownsHandle.
                SetHandle(preexistingHandle);
            }
    
            protected override bool ReleaseHandle()
            {
                // Release reports success only when RegCloseKey returns ERROR_SUCCESS. Any other
                // code counts as a failed release.
                return RegCloseKey(handle) == ERROR_SUCCESS;
            }
        }
      
        [SuppressUnmanagedCodeSecurity]
        internal static class NativeMethods
        {
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegCreateKeyEx(SafeRegistryHandle hKey, string lpSubKey, int reserved,
                                                      string lpClass, int dwOptions, int samDesigner,
                                                      IntPtr lpSecurityAttributes, out SafeRegistryHandle hkResult,
                                                      out int lpdwDisposition);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegOpenKeyEx(SafeRegistryHandle hKey, string lpSubKey, int ulOptions,
                                                    int samDesired, out SafeRegistryHandle hkResult);

            [DllImport("advapi32.dll")]
            internal static extern int RegFlushKey(SafeRegistryHandle hKey);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegDeleteKeyEx(SafeRegistryHandle hKey, string lpSubKey, int samDesired,
                                                      int reserved);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegDeleteKey(SafeRegistryHandle hKey, string lpSubKey);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegDeleteValue(SafeRegistryHandle hKey, string lpValueName);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegQueryInfoKey(SafeRegistryHandle hKey, StringBuilder lpClass, int[] lpcbClass,
                                                       IntPtr lpReserved, ref int lpcSubKeys, int[] lpcbMaxSubKeyLen,
                                                       int[] lpcbMaxClassLen, ref int lpcValues,
                                                       int[] lpcbMaxValueNameLen, int[] lpcbMaxValueLen,
                                                       int[] lpcbSecurityDescriptor, int[] lpftLastWriteTime);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegEnumKeyEx(SafeRegistryHandle hKey, int dwIndex, StringBuilder lpName,
                                                    ref int lpcbName, int[] lpReserved, StringBuilder lpClass,
                                                    int[] lpcbClass, long[] lpftLastWriteTime);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegEnumValue(SafeRegistryHandle hKey, int dwIndex, StringBuilder lpValueName,
                                                    ref int lpcbValueName, IntPtr lpReserved, int[] lpType, byte[] lpData,
                                                    int[] lpcbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegQueryValueEx(SafeRegistryHandle hKey, string lpValueName, int[] lpReserved,
                                                       ref int lpType, ref int lpData, ref int lpcbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegQueryValueEx(SafeRegistryHandle hKey, string lpValueName, int[] lpReserved,
                                                       ref int lpType, ref long lpData, ref int lpcbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegQueryValueEx(SafeRegistryHandle hKey, string lpValueName, int[] lpReserved,
                                                       ref int lpType, [Out] byte[] lpData, ref int lpcbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegQueryValueEx(SafeRegistryHandle hKey, string lpValueName, int[] lpReserved,
                                                       ref int lpType, [Out] char[] lpData, ref int lpcbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegQueryValueEx(SafeRegistryHandle hKey, string lpValueName, int[] lpReserved,
                                                       ref int lpType, StringBuilder lpData, ref int lpcbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegSetValueEx(SafeRegistryHandle hKey, string lpValueName, int reserved,
                                                     ManagedRegistryValueKind dwType, byte[] lpData, int cbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegSetValueEx(SafeRegistryHandle hKey, string lpValueName, int reserved,
                                                     ManagedRegistryValueKind dwType, string lpData, int cbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegSetValueEx(SafeRegistryHandle hKey, string lpValueName, int reserved,
                                                     ManagedRegistryValueKind dwType, [In] ref int lpData, int cbData);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            internal static extern int RegSetValueEx(SafeRegistryHandle hKey, string lpValueName, int reserved,
                                                     ManagedRegistryValueKind dwType, [In] ref long lpData, int cbData);

            [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
            internal static extern int lstrlen(sbyte[] ptr);

            internal struct SYSTEM_INFO
            {
                internal int dwOemId;
                internal int dwPageSize;
                internal IntPtr lpMinimumApplicationAddress;
                internal IntPtr lpMaximumApplicationAddress;
                internal IntPtr dwActiveProcessorMask;
                internal int dwNumberOfProcessors;
                internal int dwProcessorType;
                internal int dwAllocationGranularity;
                internal short wProcessorLevel;
                internal short wProcessorRevision;
            }

            [DllImport("Kernel32.dll", SetLastError = true)]
            internal static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

            [DllImport("Kernel32.dll", SetLastError = true)]
            internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);
            /// <summary>
            /// This is a process-wide cache filled by IsOS64bit. While dwNumberOfProcessors is
            /// still zero, the struct has not been filled yet.
            /// </summary>
            internal static SYSTEM_INFO SystemInfo;
        }

        internal const int KEY_QUERY_VALUE = 0x001;

        #region Private Members

        internal const int KEY_SET_VALUE = 0x0002;
        internal const int KEY_CREATE_SUB_KEY = 0x0004;
        internal const int KEY_ENUMERATE_SUB_KEYS = 0x0008;
        internal const int KEY_NOTIFY = 0x0010;
        internal const int KEY_READ = 0x20019;
        internal const int KEY_WRITE = 0x2001F;
        internal const int KEY_WOW64_64KEY = 0x0100;
        internal const int KEY_WOW64_32KEY = 0x0200;
        private static readonly IntPtr HKEY_CLASSES_ROOT = unchecked((IntPtr)((int)0x80000000));
        private static readonly IntPtr HKEY_CURRENT_CONFIG = unchecked((IntPtr)((int)0x80000005));
        private static readonly IntPtr HKEY_CURRENT_USER = unchecked((IntPtr)((int)0x80000001));
        private static readonly IntPtr HKEY_DYN_DATA = unchecked((IntPtr)((int)0x80000006));
        private static readonly IntPtr HKEY_LOCAL_MACHINE = unchecked((IntPtr)((int)0x80000002));
        private static readonly IntPtr HKEY_PERFORMANCE_DATA = unchecked((IntPtr)((int)0x80000004));
        private static readonly IntPtr HKEY_USERS = unchecked((IntPtr)((int)0x80000003));
        internal const int ERROR_SUCCESS = 0;
        internal const int ERROR_FILE_NOT_FOUND = 2;
        internal const int ERROR_NO_MORE_ITEMS = 259;

        #endregion
        #region Public Methods

        /// <summary>
        /// Gets <see cref="[object]"/> value from <see cref="[registrykey]"/> denoted by <paramref name="path"/> with value name <paramref name="valueName"/>. Returns <paramref name="defaultValue"/> in case if request fails (key is missing or access denied).
        /// </summary>
        /// <param name="path"><see cref="[registrykey]"/> path.</param>
        /// <param name="valueName">Name of the value to get value from.</param>
        /// <param name="defaultValue">Default value if request fails.</param>
        /// <param name="options"><see cref="[registrykey]"/> access options.</param>
        /// <returns>Value previously stored in <see cref="[registrykey]"/>. Or <paramref name="defaultValue"/> in case if request failed.</returns>
        public static object GetValue(string path, string valueName, object defaultValue, Options options)
        {
            // Each requested registry view is tried in turn, and the first key that opens supplies
            // the value. If no view opens, defaultValue is returned rather than an exception.
            ThrowIfNotSupportedPlatform();

            try
            {
                string keyPath = path;
                SafeRegistryHandle hKey = ParsePath(ref keyPath);
                int[] registryOptions = ParseOptions(options, false);

                foreach (int options2 in registryOptions)
                {
                    SafeRegistryHandle hkResult;
                    // A failure to open is not an error here. The next view is tried, or
                    // defaultValue is returned after the last one.
                    int result = NativeMethods.RegOpenKeyEx(hKey, keyPath, 0, KEY_READ | options2, out hkResult);

                    if (result == ERROR_SUCCESS && !hkResult.IsInvalid)
                    {
                        return GetValueInternal(hkResult, valueName, defaultValue);
                    }
                }

                return defaultValue;
            }
            catch (Exception ex)
            {
                // Any exception is wrapped in ApplicationException, including the
                // ArgumentException from ParsePath for a bad root name.
                throw new ApplicationException("Failed read value from registry: "+path + "." + valueName, ex);
            }
        }

        /// <summary>
        /// Sets <paramref name="value"/> of <see cref="[registrykey]"/> denoted by <paramref name="path"/> with name <paramref name="valueName"/>. 
        /// An exception is raised if the input value can not be converted to the specified type. We do not do any data massaging!
        /// </summary>
        /// <param name="path"><see cref="[registrykey]"/> path.</param>
        /// <param name="valueName">Name of the value to set value for.</param>
        /// <param name="value">The value to be stored.</param>
        /// <param name="options"><see cref="[registrykey]"/> access options.</param>
        public static void SetValue(string path, string valueName, object value, Options options)
        {
            ThrowIfNotSupportedPlatform();

            try
            {
                string keyPath = path;
                SafeRegistryHandle hKey = ParsePath(ref keyPath);
                int[] registryOptions = ParseOptions(options, true);
                // The type is worked out once, before any key is created, so an unsupported type
                // throws without touching the registry. The value may be replaced, because it is
                // passed by ref.
                ManagedRegistryValueKind valueKind = GetValueType(ref value);

                // For a write with KeyBoth, both the 32-bit and 64-bit views are written in order.
                // If the second view fails, the first one has already been written.
                foreach (int options2 in registryOptions)
                {
                    SafeRegistryHandle hkResult;
                    int disposition;
                    // RegCreateKeyEx opens the key, or creates every missing key along keyPath. A
                    // missing key therefore does not stop a write.
                    int result = NativeMethods.RegCreateKeyEx(hKey, keyPath, 0, null, 0, KEY_WRITE | options2, IntPtr.Zero, out hkResult, out disposition);

                    if (result == ERROR_SUCCESS && !hkResult.IsInvalid)
                    {
                        SetValueInternal(hkResult, valueName, value, valueKind);

                        // The flush runs only when Options.Flush is set. It is done per view,
                        // right after that view is written.
                        if ((options & Options.Flush) != 0)
                        {
                            result = NativeMethods.RegFlushKey(hkResult);
                        }
                    }
                    else
                    {
                        throw new Win32Exception(result);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Failed to update registry: " + path + "." + valueName, ex);
            }
        }

        /// <summary>
        /// Deletes <see cref="[registrykey]"/> denoted by <paramref name="path"/> (with all child <see cref="[registrysubkeys]"/>) or <see cref="[registryvalue]"/> named <paramref name="valueName"/> from inside of the <see cref="[registrykey]"/> (when <paramref name="valueName"/> is specified). Method is silent if there is nothing to remove.
        /// </summary>
        /// <param name="path"><see cref="[registrykey]"/> path.</param>
        /// <param name="valueName">Name of the value to remove.</param>
        /// <param name="options"><see cref="[registrykey]"/> access options.</param>
        public static void DeleteKeyOrValue(string path, string valueName, Options options = Options.None)
        {
            ThrowIfNotSupportedPlatform();
            
            try
            {
                string keyPath = path;
                SafeRegistryHandle hKey = ParsePath(ref keyPath);
                int[] registryOptions = ParseOptions(options, true);

                // A null or empty valueName means the whole key is deleted, together with all of
                // its subkeys, in every selected view.
                if (String.IsNullOrEmpty(valueName))
                {
                    foreach (int options2 in registryOptions)
                    {
                        DeleteKeyRecurse(hKey, keyPath, options2);
                    }
                }
                else
                {
                    foreach (int options2 in registryOptions)
                    {
                        SafeRegistryHandle hkResult;
                        int result = NativeMethods.RegOpenKeyEx(hKey, keyPath, 0, KEY_WRITE | options2, out hkResult);

                        // If the key cannot be opened in a view, that view is skipped without
                        // error. Deleting from a missing key is silent.
                        if (result == ERROR_SUCCESS && !hkResult.IsInvalid)
                        {
                            result = NativeMethods.RegDeleteValue(hkResult, valueName);

                            switch (result)
                            {
                                case ERROR_SUCCESS:
                                // A value that is already absent counts as deleted, so deleting
                                // twice does not throw.
                                case ERROR_FILE_NOT_FOUND:
                                    break;
                                default:
                                    throw new Win32Exception(result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Failed to delete key or value in registry: " + path + "." + valueName, ex);
            }
        }
        /// <summary>
        /// Gets all names of <see cref="[registrysubkeys]"/> from inside of the <see cref="[registrykey]"/> denoted by <paramref name="path"/>.
        /// </summary>
        /// <param name="path"><see cref="[registrykey]"/> path.</param>
        /// <param name="options"><see cref="[registrykey]"/> access options.</param>
        /// <returns>Array of <see cref="[string]"/> containing names of <see cref="[registrysubkeys]"/>.</returns>
        public static string[] EnumSubKeys(string path, Options options)
        {
            ThrowIfNotSupportedPlatform();

            try
            {
                string keyPath = path;
                SafeRegistryHandle hKey = ParsePath(ref keyPath);
                int[] registryOptions = ParseOptions(options, false);
                SafeRegistryHandle hkResult;
                // Only the first view is listed, even when KeyBoth gave two entries.
                int result = NativeMethods.RegOpenKeyEx(hKey, keyPath, 0, KEY_READ | registryOptions[0], out hkResult);

                if (result == ERROR_SUCCESS && !hkResult.IsInvalid)
                {
                    return GetSubKeyNames(hkResult);
                }
                else
                {
                    throw new Win32Exception(result);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Failed to enumerate sub-keys: " + path, ex);
            }
        }
        /// <summary>
        /// Gets names of all <see cref="[registryvalue]"/>s from inside of the <see cref="[registrykey]"/> denoted by <paramref name="path"/>.
        /// </summary>
        /// <param name="path"><see cref="[registrykey]"/> path.</param>
        /// <param name="options"><see cref="[registrykey]"/> access options.</param>
        /// <returns>Array of <see cref="[string]"/> containing names of <see cref="[registryvalue]"/>s.</returns>
        public static string[] EnumValueNames(string path, Options options)
        {
            ThrowIfNotSupportedPlatform();

            try
            {
                string keyPath = path;
                SafeRegistryHandle hKey = ParsePath(ref keyPath);
                int[] registryOptions = ParseOptions(options, false);
                SafeRegistryHandle hkResult;
                // Only the first view is read, as in EnumSubKeys.
                int result = NativeMethods.RegOpenKeyEx(hKey, keyPath, 0, KEY_READ | registryOptions[0], out hkResult);

                if (result == ERROR_SUCCESS && !hkResult.IsInvalid)
                {
                    return GetValueNames(hkResult);
                }
                else
                {
                    throw new Win32Exception(result);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Failed to enumerate value names for the key: " + path, ex);
            }
        }

        #endregion
        #region Platform Info Methods

        /// <summary>
        /// Checks whether the OS is 64-bit or not.
        /// </summary>
        /// <returns>true if running on 64-bit platform; otherwise false.</returns>
        public static bool IsOS64bit()
        {
            ThrowIfNotSupportedPlatform();

            // The native info is fetched once per process. Later calls reuse the cached struct.
            if (NativeMethods.SystemInfo.dwNumberOfProcessors == 0)
            {
                // GetNativeSystemInfo reports the real architecture even to a 32-bit process under
                // WOW64. GetSystemInfo would report the emulated one.
                if (Environment.OSVersion.Version >= new Version(5, 1))
                {
                    NativeMethods.GetNativeSystemInfo(ref NativeMethods.SystemInfo);
                }
                else
                {
                    NativeMethods.GetSystemInfo(ref NativeMethods.SystemInfo);
                }
            }

            // Only the low 16 bits of dwOemId hold the processor architecture.
            if ((NativeMethods.SystemInfo.dwOemId & 0xffff) == 9)
            {
                // PROCESSOR_ARCHITECTURE_AMD64 == 9
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the calling process is 64-bit or not.
        /// </summary>
        /// <returns>true if caling process is 64-bit; otherwise false.</returns>
        public static bool IsProcess64bit()
        {
            ThrowIfNotSupportedPlatform();
            // Both tests are needed. A 32-bit process on a 64-bit OS passes the OS test but has an
            // IntPtr.Size of 4.
            return IsOS64bit() && IntPtr.Size == 8;
        } 
        #endregion
        #region Helper Methods

        private static void ThrowIfNotSupportedPlatform()
        {
            // Every public entry point calls this first, so non-NT platforms fail with
            // NotSupportedException before any P/Invoke.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                throw new NotSupportedException("Not supported on this platform: " + Environment.OSVersion.Platform);
        }

        /// <summary>
        /// Parses complete root key path and returns appropriate <see cref="[safewindowshandle]"/> handle and remaining (relative) key path.
        /// </summary>
        /// <param name="path">Complete root key path.</param>
        /// <returns>Appropriate <see cref="[safewindowshandle]"/> handle (as IntPtr) and remaining (relative) key path. Relative key is <see cref="[string.empty]"/> when path specifies root key.</returns>
        private static SafeRegistryHandle ParsePath(ref string path)
        {
            // An empty path is rejected with ArgumentNullException as well, not only null.
            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            // Everything before the first backslash is the root name. The root name is matched
            // without regard to case, in either its short or long form.
            int index = path.IndexOf('\\');
            string rootName = index != -1 ? path.Substring(0, index) : path;
            IntPtr registryRootHandle;

            switch (rootName.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "HKCU":
                case "HKEY_CURRENT_USER":
                    registryRootHandle = HKEY_CURRENT_USER;
                    break;
                case "HKLM":
                case "HKEY_LOCAL_MACHINE":
                    registryRootHandle = HKEY_LOCAL_MACHINE;
                    break;
                case "HKCR":
                case "HKEY_CLASSES_ROOT":
                    registryRootHandle = HKEY_CLASSES_ROOT;
                    break;
                case "HKU":
                case "HKEY_USERS":
                    registryRootHandle = HKEY_USERS;
                    break;
                case "HKEY_PERFORMANCE_DATA":
                    registryRootHandle = HKEY_PERFORMANCE_DATA;
                    break;
                case "HKEY_CURRENT_CONFIG":
                    registryRootHandle = HKEY_CURRENT_CONFIG;
                    break;
                case "HKEY_DYN_DATA":
                    // There is no point to write to this key
                    registryRootHandle = HKEY_DYN_DATA;
                    break;
                // HKEY_PERFORMANCE_DATA, HKEY_CURRENT_CONFIG and HKEY_DYN_DATA are accepted only
                // by their long names.
                default:
                    throw new ArgumentException("Invalid path");
            }

            // The root is stripped from the path. For example, "HKLM\Software\X" leaves
            // "Software\X", while "HKCU" and "HKCU\" both leave an empty string, which addresses
            // the root key itself.
            path = (index == -1 || index == path.Length) ? String.Empty : path.Substring(index + 1, path.Length - index - 1);

            return new SafeRegistryHandle(registryRootHandle, true);
        }

        /// <summary>
        /// Analyses options bitmask and checks appropriate view(s) (or nodes on 64-bit machines) we have to access.
        /// </summary>
        /// <param name="options">Registry bitmask options.</param>
        /// <param name="writeAccess">Flag to confirm write operation.</param>
        /// <returns>Array of parsed options which are supported on the current platform.</returns>
        private static int[] ParseOptions(Options options, bool writeAccess)
        {
            // A single zero entry means the call adds no view flag, so the default view of the
            // process is used. This is the only result on 32-bit systems.
            if (!IsOS64bit() || Environment.OSVersion.Version < new Version(5, 1))
                return new int[1];

            switch (options & Options.KeyBoth) // keyBoth is Key32 and Key64 combined
            {
                case Options.Key32:
                    return new[] { KEY_WOW64_32KEY };

                case Options.Key64:
                    return new[] { KEY_WOW64_64KEY };

                case Options.KeyBoth: // write to both nodes, only write access is allowed
                    // Reads cannot merge two views, so KeyBoth on a read falls back to the single
                    // default view.
                    return writeAccess ? new[] { KEY_WOW64_32KEY, KEY_WOW64_64KEY } : new int[1];

                default: // this is also KeyNone :)
                    return new int[1];
            }
        }
        #endregion
        #region Registry Methods

        /// <summary>
        /// Gets <see cref="[object]"/> value from <see cref="[registrykey]"/> identified by <paramref name="hKey"/> with value name <paramref name="valueName"/>.
        /// </summary>
        /// <param name="hkey"><see cref="[safewindowshandle]"/> handle to <see cref="[registrykey]"/> to get value from.</param>
        /// <param name="valueName">Name of the value to set value for.</param>
        /// <param name="defaultValue">Default value to be returned in case of data unavailability.</param>
        /// <returns>Value of the <see cref="[registryvalue]"/> stored in <paramref name="hKey"/> <see cref="[safewindowshandle]"/>.</returns>
        private static object GetValueInternal(SafeRegistryHandle hkey, string valueName, object defaultValue)
        {
            int type = 0;
            int size = 0;
            // The first query uses a null buffer and returns only the type and the data size in
            // bytes. If the value is missing or unreadable, defaultValue is returned.
            int result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, (byte[])null, ref size);

            if (result != ERROR_SUCCESS)
            {
                return defaultValue;
            }

            switch (type)
            {
                case 1: // REG_SZ
                    {
                        // The size is in bytes and each UTF-16 char takes 2 bytes. For example, 12
                        // bytes gives a capacity of 6 chars.
                        StringBuilder sb = new StringBuilder(size / 2);
                        result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, sb, ref size);
                        return sb.ToString();
                    }
                case 2: // REG_EXPAND_SZ
                    {
                        StringBuilder sb = new StringBuilder(size / 2);
                        result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, sb, ref size);
                        return Environment.ExpandEnvironmentVariables(sb.ToString());
                    }
                case 7: // REG_MULTI_SZ
                    {
                        var result2 = new List<string>();
                        char[] lpData = new char[size / 2];
                        result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, lpData, ref size);

                        // The data is split at NUL chars. For example, "ab\0c\0\0" (6 chars) gives
                        // {"ab", "c"}. An empty segment in the middle becomes string.Empty, but
                        // the empty segment at the very last char is dropped as the list
                        // terminator.
                        for (int start = 0, end = lpData.Length; start < end; )
                        {
                            int stop = start;

                            while ((stop < end) && (lpData[stop] != 0))
                            {
                                stop++;
                            }

                            if (stop < end)
                            {
                                if (stop - start > 0)
                                {
                                    result2.Add(new string(lpData, start, stop - start));
                                }
                                else if (stop != end - 1)
                                {
                                    result2.Add(string.Empty);
                                }
                            }
                            else
                            {
                                // A final segment with no NUL after it is still kept whole.
                                result2.Add(new string(lpData, start, end - start));
                            }

                            start = stop + 1;
                        }

                        return result2.ToArray();
                    }
                case 3: // REG_BINARY
                    {
                        byte[] data = new byte[size];
                        result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, data, ref size);
                        return data;
                    }
                case 4: // REG_DWORD
                    {
                        int result2 = 0;
                        // The DWORD is read straight into an int, so values at or above 2^31 come
                        // back negative.
                        result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, ref result2, ref size);
                        return result2;
                    }
                case 11: // REG_QWORD
                    {
                        long result2 = 0L;
                        result = NativeMethods.RegQueryValueEx(hkey, valueName, null, ref type, ref result2, ref size);
                        return result2;
                    }
                default:
                    // Any other registry type, such as REG_NONE, yields defaultValue.
                    return defaultValue;
            }
        }

        /// <summary>
        /// Gets the serialized type of given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">(in/out) Value to be analysed (value can be forcibly altered to fit some type).</param>
        /// <returns><see cref="[registryvaluekind]"/> corresponding to actual type of <paramref name="value"/>.</returns>
        private static ManagedRegistryValueKind GetValueType(ref object value)
        {
            // The kind is chosen only from the runtime type. int maps to DWord and long maps to
            // QWord. A short or byte is not an array, so it falls through and is stored as a
            // string.
            if (value == null)
                throw new ArgumentNullException();

            // Smaller integers are %REG_DWORD, not sure about RegistryValueKind.Binary for byte and sbyte though...
            if (value is int)
                return ManagedRegistryValueKind.DWord;

            if (value is long)
                return ManagedRegistryValueKind.QWord;

            // Every non-array value is written through ToString. For example, true is stored as
            // "True". Any text containing '%' becomes REG_EXPAND_SZ.
            if (!(value is Array))
            {
                if (value.ToString().Contains("%"))
                    return ManagedRegistryValueKind.ExpandString;

                return ManagedRegistryValueKind.String;
            }

            if (value is byte[])
                return ManagedRegistryValueKind.Binary;

            if (value is string[])
                return ManagedRegistryValueKind.MultiString;

            // Arrays other than byte[] and string[] are rejected.
            throw new ArgumentException("This data type " + value.GetType().Name + " may not be written into registry.");
        }

        /// <summary>
        /// Sets <paramref name="value"/> of <see cref="[registrykey]"/> identified by <paramref name="hKey"/> with name <paramref name="valueName"/>.
        /// </summary>
        /// <param name="hkey"><see cref="[safewindowshandle]"/> handle to <see cref="[registrykey]"/> to set value for.</param>
        /// <param name="valueName">Name of the value to set value for.</param>
        /// <param name="value">The value to be stored.</param>
        /// <param name="valueKind">Type of the value to be stored.</param>
        private static void SetValueInternal(SafeRegistryHandle hkey, string valueName, object value, ManagedRegistryValueKind valueKind)
        {
            int result;

            switch (valueKind)
            {
                case ManagedRegistryValueKind.DWord:
                    {
                        // Conversion uses the invariant culture, so an int that was passed in is
                        // stored unchanged.
                        int data = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
                        result = NativeMethods.RegSetValueEx(hkey, valueName, 0, valueKind, ref data, 4);
                        break;
                    }
                case ManagedRegistryValueKind.QWord:
                    {
                        long data = Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture);
                        result = NativeMethods.RegSetValueEx(hkey, valueName, 0, valueKind, ref data, 8);
                        break;
                    }
                case ManagedRegistryValueKind.Binary:
                    {
                        byte[] data = (byte[]) value;
                        result = NativeMethods.RegSetValueEx(hkey, valueName, 0, valueKind, data, data.Length);
                        break;
                    }
                case ManagedRegistryValueKind.MultiString:
                    {
                        // The array is cloned before its lengths are summed and copied.
                        string[] s = (string[]) ((string[])value).Clone();
                        int i = 0;

                        foreach (string x in s)
                            i += x.Length + 1;

                        // The buffer holds each string plus its NUL, plus one final NUL. For
                        // example, {"ab", "c"} gives 3 + 2 + 1 = 6 chars. The chars never written
                        // stay zero and act as the separators.
                        char[] datax = new char[i += 1];
                        i = 0;

                        foreach (string x in s)
                        {
                            x.CopyTo(0, datax, i, x.Length);
                            i += x.Length + 1;
                        }

                        byte[] v = Encoding.Unicode.GetBytes(datax);
                        // The byte count is the whole buffer. For {"ab", "c"} that is 6 chars, so
                        // all 12 bytes are passed, including the final NUL.
                        result = NativeMethods.RegSetValueEx(hkey, valueName, 0, valueKind, v, v.Length);
                        break;
                    }
                default: // including RegistryValueKind.String and RegistryValueKind.ExpandString
                    {
                        string data = value.ToString();
                        // Two bytes per char plus 2 for the terminating NUL. For example, "abc" is
                        // written as 8 bytes.
                        result = NativeMethods.RegSetValueEx(hkey, valueName, 0, valueKind, data, data.Length * 2 + 2);
                        break;
                    }
            }

            if (result != ERROR_SUCCESS)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Gets <see cref="[registrykey]"/> information.
        /// </summary>
        /// <param name="hkey"><see cref="[safewindowshandle]"/> handle to <see cref="[registrykey]"/> to get information for.</param>
        /// <param name="subKeyCount">Number of subkeys inside of the <paramref name="hkey"/> <see cref="[registrykey]"/>.</param>
        /// <param name="valueCount">Number of values inside of the <paramref name="hkey"/> <see cref="[registrykey]"/>.</param>
        private static void GetKeyInfo(SafeRegistryHandle hkey, ref int subKeyCount, ref int valueCount)
        {
            // The return code is ignored. On failure both counts keep their input of zero, so
            // callers return empty arrays.
            NativeMethods.RegQueryInfoKey(hkey, null, null, IntPtr.Zero, ref subKeyCount, null, null,
                                          ref valueCount, null, null, null, null);
        }

        /// <summary>
        /// Gets names of all subkeys inside of the specified <see cref="[registrykey]"/>.
        /// </summary>
        /// <param name="hkey"><see cref="[safewindowshandle]"/> handle to <see cref="[registrykey]"/> to get information for.</param>
        /// <returns>Array of <see cref="[string]"/> containing subkey's names.</returns>
        private static string[] GetSubKeyNames(SafeRegistryHandle hkey)
        {
            // The subkey count is taken before enumerating. The loop stops early if keys vanish in
            // the meantime.
            int subKeyCount = 0, valueCount = 0;
            GetKeyInfo(hkey, ref subKeyCount, ref valueCount);

            var result = new List<string>();

            if (subKeyCount > 0)
            {
                var sb = new StringBuilder(256);
                for (int i = 0; i < subKeyCount; i++)
                {
                    // len must be reset on every pass, because the call overwrites it with the
                    // length of the name just read. A name longer than the capacity makes the call
                    // fail, and that failure is thrown.
                    int len = sb.Capacity;
                    int registryResult = NativeMethods.RegEnumKeyEx(hkey, i, sb, ref len, null, null, null, null);

                    if (registryResult == ERROR_NO_MORE_ITEMS)
                    {
                        break; // keys changed while we were iterating
                    }

                    if (registryResult != ERROR_SUCCESS)
                    {
                        throw new Win32Exception(registryResult);
                    }

                    result.Add(sb.ToString());
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Gets names of all values inside of the specified <see cref="[registrykey]"/>.
        /// </summary>
        /// <param name="hkey"><see cref="[safewindowshandle]"/> handle to <see cref="[registrykey]"/> to get information for.</param>
        /// <returns>Array of <see cref="[string]"/> containing value's names.</returns>
        private static string[] GetValueNames(SafeRegistryHandle hkey)
        {
            int subKeyCount = 0,
                valueCount = 0;
            GetKeyInfo(hkey, ref subKeyCount, ref valueCount);

            var result = new List<string>();

            if (valueCount > 0)
            {
                var sb = new StringBuilder(512);
                for (int i = 0; i < valueCount; i++)
                {
                    // len is reset before each call, as in GetSubKeyNames. Value names longer than
                    // the 512-char buffer make the call fail and throw.
                    int len = sb.Capacity;
                    int registryResult = NativeMethods.RegEnumValue(hkey, i, sb, ref len, IntPtr.Zero, null, null, null);

                    if (registryResult == ERROR_NO_MORE_ITEMS)
                    {
                        break; // values changed while we were iterating
                    }

                    if (registryResult != ERROR_SUCCESS)
                    {
                        throw new Win32Exception(registryResult);
                    }

                    result.Add(sb.ToString());
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Deletes all subkeys inside of the specified <see cref="[registrykey]"/> recursively.
        /// </summary>
        /// <param name="root"><see cref="[safewindowshandle]"/> handle to root <see cref="[registrykey]"/>.</param>
        /// <param name="path">Absolute path of the subkeys to be deleted.</param>
        /// <param name="flags">Options <see cref="[valuecollection]"/> (either KEY_WOW64_64KEY or KEY_WOW64_32KEY).</param>
        private static void DeleteKeyRecurse(SafeRegistryHandle root, string path, int flags)
        {
            SafeRegistryHandle hkResult;
            // A key that is already missing in this view is not an error. Any other failure to
            // open it throws.
            int result = NativeMethods.RegOpenKeyEx(root, path, 0, KEY_WRITE | flags, out hkResult);

            if (result == ERROR_FILE_NOT_FOUND)
            {
                return;
            }
            
            if (result == ERROR_SUCCESS && !hkResult.IsInvalid)
            {
                // Children are deleted first, because RegDeleteKey cannot remove a key that still
                // has subkeys.
                string[] keys = GetSubKeyNames(hkResult);

                if (keys.Length > 0)
                {
                    foreach (string key in keys)
                    {
                        // Each child is reopened from the root by its full path in the same view,
                        // not relative to hkResult.
                        DeleteKeyRecurse(root, path + @"\" + key, flags);
                    }
                }

                if (IsOS64bit() && Environment.OSVersion.Version >= new Version(5, 2))
                {
                    // The empty subkey name deletes the opened key itself. RegDeleteKeyEx carries
                    // the view flag, so the delete happens in the same view that was opened.
                    result = NativeMethods.RegDeleteKeyEx(hkResult, String.Empty, KEY_WRITE | flags, 0);
                }
                else
                {
                    result = NativeMethods.RegDeleteKey(hkResult, String.Empty);
                }

                switch (result)
                {
                    case ERROR_SUCCESS:
                    // A key that disappeared between opening and deleting counts as deleted.
                    case ERROR_FILE_NOT_FOUND:
                        break;
                    default:
                        throw new Win32Exception(result);
                }
            }
            else
            {
                throw new Win32Exception(result);
            }
        } 
        #endregion
        #region Managed Types

        /// <summary>
        /// Key32 and Key64 choose the registry view or views. Flush applies only to SetValue. Other
        /// bits are ignored.
        /// </summary>
        [Flags]
        public enum Options
        {
            None = 0,
            Key32 = 1,
            Key64 = 2,
            KeyBoth = Key32 | Key64,
            Flush = 16,
            RegistryView64 = Key64,
        } 
        #endregion
    }
}
