using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// DWORD IcmpParseReplies(LPVOID ReplyBuffer, DWORD ReplySize);
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate UInt32 IcmpParseReplies(IntPtr replyBuffer, UInt32 replySize);
}
