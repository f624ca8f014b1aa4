using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// HANDLE IcmpCreateFile(void);
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate IntPtr IcmpCreateFile();
}
