using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// BOOL IcmpCloseHandle(HANDLE IcmpHandle);
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate Boolean IcmpCloseHandle(IntPtr icmpHandle);
}
