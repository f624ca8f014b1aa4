using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// DWORD Icmp6ParseReplies(LPVOID ReplyBuffer, DWORD ReplySize);
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate UInt32 Icmp6ParseReplies(IntPtr replyBuffer, UInt32 replySize);
}
