using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// HANDLE Icmp6CreateFile(void);
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate IntPtr Icmp6CreateFile();
}
