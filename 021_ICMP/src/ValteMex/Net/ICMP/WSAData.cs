using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// The WSADATA structure filled by WSAStartup.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct WSAData
    {
        public UInt16 wVersion;
        public UInt16 wHighVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public String szDescription;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public String szSystemStatus;
        public UInt16 iMaxSockets;
        public UInt16 iMaxUdpDg;
        public IntPtr lpVendorInfo;
    }
}
