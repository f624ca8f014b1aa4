/*
 * Resolves the Win32 ICMP entry points once, at type initialization. It loads Iphlpapi.dll and
 * falls back to icmp.dll when that library fails to load or lacks IcmpSendEcho2. Each export is
 * then wrapped as a delegate for the echo code to invoke. The four IPv4 functions are required,
 * and a missing one throws PlatformNotSupportedException. The IPv6 set is optional: without
 * Icmp6CreateFile, IPv6StackPresent is false and the IPv6 delegates stay null.
 */
using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    internal static class IcmpFunctions
    {
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Set once by the static constructor; they are null only on the IPv6 path when that set is
        /// unavailable.
        /// </summary>
        public static readonly IcmpCreateFile IcmpCreateFile;
        public static readonly IcmpSendEcho2 IcmpSendEcho2;
        public static readonly IcmpParseReplies IcmpParseReplies;
        public static readonly IcmpCloseHandle IcmpCloseHandle;
        public static readonly Icmp6CreateFile Icmp6CreateFile;
        public static readonly Icmp6SendEcho2 Icmp6SendEcho2;
        public static readonly Icmp6ParseReplies Icmp6ParseReplies;
        /// <summary>
        /// Tells callers whether the Icmp6 delegates were resolved.
        /// </summary>
        public static readonly Boolean IPv6StackPresent;

        static IcmpFunctions()
        {
            //Redirect to Iphlpapi.dll which also supports the Icmp functions
            IntPtr IphlpLibHandle = LoadLibrary("Iphlpapi.dll");
            // If Iphlpapi.dll does not load, icmp.dll is tried next, and failure there throws.
            if (!CheckNonZeroHandle(IphlpLibHandle, false)) {
                IphlpLibHandle = LoadLibrary("icmp.dll");
                CheckNonZeroHandle(IphlpLibHandle, true);
            }
            
            // A library that loads but lacks IcmpSendEcho2 is released and replaced by icmp.dll.
            IntPtr funcPtr = GetProcAddress(IphlpLibHandle, "IcmpSendEcho2");            
            if (!CheckNonZeroHandle(funcPtr, false)) {
                FreeLibrary(IphlpLibHandle);
                IphlpLibHandle = LoadLibrary("icmp.dll");
                CheckNonZeroHandle(IphlpLibHandle, true);
            }
            // Looked up again because the handle may now refer to icmp.dll rather than
            // Iphlpapi.dll.
            funcPtr = GetProcAddress(IphlpLibHandle, "IcmpSendEcho2");
            IcmpSendEcho2 = (IcmpSendEcho2) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(IcmpSendEcho2));

            funcPtr = GetProcAddress(IphlpLibHandle, "IcmpCreateFile");
            CheckNonZeroHandle(funcPtr, true);
            IcmpCreateFile = (IcmpCreateFile) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(IcmpCreateFile));

            funcPtr = GetProcAddress(IphlpLibHandle, "IcmpParseReplies");
            CheckNonZeroHandle(funcPtr, true);
            IcmpParseReplies = (IcmpParseReplies) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(IcmpParseReplies));

            funcPtr = GetProcAddress(IphlpLibHandle, "IcmpCloseHandle");
            CheckNonZeroHandle(funcPtr, true);
            IcmpCloseHandle = (IcmpCloseHandle) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(IcmpCloseHandle));

            // A missing Icmp6CreateFile is not an error: returning early leaves the IPv6 stack
            // marked absent.
            funcPtr = GetProcAddress(IphlpLibHandle, "Icmp6CreateFile");
            if (!CheckNonZeroHandle(funcPtr, false))
            {   
                IPv6StackPresent = false;
                return;
            }
            Icmp6CreateFile = (Icmp6CreateFile) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(Icmp6CreateFile));

            // Once Icmp6CreateFile exists, the remaining two IPv6 exports are required, and a
            // missing one throws.
            funcPtr = GetProcAddress(IphlpLibHandle, "Icmp6ParseReplies");
            CheckNonZeroHandle(funcPtr, true);
            Icmp6ParseReplies = (Icmp6ParseReplies) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(Icmp6ParseReplies));

            funcPtr = GetProcAddress(IphlpLibHandle, "Icmp6SendEcho2");
            CheckNonZeroHandle(funcPtr, true);
            Icmp6SendEcho2 = (Icmp6SendEcho2) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(Icmp6SendEcho2));

            IPv6StackPresent = true;
        }

        // Returns true if handle is non-zero.
        // Otherwise throws if throwExc is true, else returns false.
        private static Boolean CheckNonZeroHandle(IntPtr handle, Boolean throwExc) {
            // LoadLibrary and GetProcAddress both report failure as IntPtr.Zero, so one check
            // serves both.
            if (handle == IntPtr.Zero) {
                if (throwExc) {
                    throw new PlatformNotSupportedException("Cannot load an appropriate library containing Win32 ICMP functions.");
                } else {
                    return false;
                }
            }
            return true;
        }
    }
}
